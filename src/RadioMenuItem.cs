using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace AliasEditor
{
    public enum RadioAppearance
    {
        CheckBox,
        RadioButton
    }

    /// <summary>
    /// Wraps a ToolStripMenuItem with a built-in RadioButton.
    /// </summary>
    [ToolboxBitmap( typeof( ToolStripMenuItem ) )]
    [RefreshProperties( RefreshProperties.Repaint )]
    public class RadioMenuItem : ToolStripMenuItem
    {
        private RadioAppearance appearance;
        private bool painting;

        public RadioMenuItem()
        {
            Appearance = RadioAppearance.RadioButton;
            // CheckOnClick makes each click toggle the check state. Nothing here unchecks the
            // other items in the menu, so radio-style exclusivity is left to the caller.
            CheckOnClick = true;
        }

        [DefaultValue( RadioAppearance.RadioButton )]
        [RefreshProperties( RefreshProperties.Repaint )]
        public RadioAppearance Appearance
        {
            get { return appearance; }
            // Repaint so a change in appearance shows at once.
            set { appearance = value; Invalidate(); }
        }

        protected override void OnClick( EventArgs e )
        {
            // Let base function do its thing.
            base.OnClick( e );
        }

        // The state OnPaint clears and puts back is no change, so no handler hears of it.
        protected override void OnCheckedChanged( EventArgs e )
        {
            if ( !painting ) base.OnCheckedChanged( e );
        }

        protected override void OnCheckStateChanged( EventArgs e )
        {
            if ( !painting ) base.OnCheckStateChanged( e );
        }
        
        /// <summary>
        /// The item is painted as unchecked so the base class draws no check mark, and the real
        /// state is put back afterwards, without raising the changed events. The radio glyph is
        /// then drawn in its place.
        /// </summary>
        protected override void OnPaint( PaintEventArgs e )
        {
            CheckState savedState = CheckState;
            
            painting = true;
            CheckState = CheckState.Unchecked;
            base.OnPaint( e );
            
            // Restore before anything else reads CheckState, or the item would stay unchecked.
            CheckState = savedState;
            painting = false;
            
            if ( Appearance == RadioAppearance.RadioButton )
            {
                // Offsets
                Size glyphSize = RadioButtonRenderer.GetGlyphSize( e.Graphics, RadioButtonState.CheckedNormal );
                // Three pixels in from the content edge, vertically centered on the glyph height.
                int x = ContentRectangle.X + 3;
                int y = ContentRectangle.Y + ( ContentRectangle.Height - glyphSize.Height ) / 2;


                // Each branch below overwrites this value; CheckedNormal remains only when the
                // item is checked and neither pressed nor selected.
                RadioButtonState state = RadioButtonState.CheckedNormal;

                if ( Checked )
                {
                    if ( Pressed ) state = RadioButtonState.CheckedPressed;
                    else if ( Selected ) state = RadioButtonState.CheckedHot;
                }
                else if ( Pressed )
                    state = RadioButtonState.UncheckedPressed;
                else if ( Selected )
                    state = RadioButtonState.UncheckedHot;
                else
                    state = RadioButtonState.UncheckedNormal;

                RadioButtonRenderer.DrawRadioButton( e.Graphics, new Point( x, y ), state );
            }
        }
    }
}
