/*
 * Horizontal and vertical scale factors and anchors, starting at 1.0 and Center.
 */
using System.ComponentModel;

namespace AliasEditor
{
	public class ScaleSettings
	{
		private double _scaleX;
		private double _scaleY;
		private Anchor _horizontalAnchor;
		private Anchor _verticalAnchor;

		public ScaleSettings()
		{
			this._scaleX = 1.0;
			this._scaleY = 1.0;
			this._horizontalAnchor = Anchor.Center;
			this._verticalAnchor = Anchor.Center;
		}

		/// <summary>
		/// Each DefaultValue equals the constructor value. XmlSerializer omits a property whose
		/// value equals its default, and the constructor restores that value on load. If the two
		/// values ever differ, an omitted value would come back wrong.
		/// </summary>
		[DefaultValue(1.0)]
		public double ScaleX
		{
			get { return this._scaleX; }
			set { this._scaleX = value; }
		}
		[DefaultValue(1.0)]
		public double ScaleY
		{
			get { return this._scaleY; }
			set { this._scaleY = value; }
		}
		[DefaultValue(Anchor.Center)]
		public Anchor HorizontalAnchor
		{
			get { return this._horizontalAnchor; }
			set { this._horizontalAnchor = value; }
		}
		[DefaultValue(Anchor.Center)]
		public Anchor VerticalAnchor
		{
			get { return this._verticalAnchor; }
			set { this._verticalAnchor = value; }
		}
	}
}
