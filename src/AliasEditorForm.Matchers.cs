/*
 * Holds predicate objects for alias lookups. Each nested class stores one value in a public field:
 * a grid row, an int or uint, a string or a boxed object. Its methods return true when an alias's
 * ID or IMEI, or a record's Number or UnitId, equals that value. Every class has only an empty
 * constructor, so the field must be assigned before a match method runs. Two plain record types at
 * the end carry the integer and text fields these matchers compare.
 */
using System.Windows.Forms;


namespace AliasEditor
{
	public partial class AliasEditorForm : System.Windows.Forms.Form
	{
		
		private sealed class GridRowMatchFirst
		{
			public System.Windows.Forms.DataGridViewRow Row;
			
			public GridRowMatchFirst()
			{
			}
			
			/// <summary>
			/// Looks up the cell by the string-table key, converts its Value to text and compares
			/// it with ordinal, case-sensitive string equality. An unset Row, or a cell whose Value
			/// is null, throws NullReferenceException instead of returning false.
			/// </summary>
			internal bool MatchesFirstRowId(RadioDiscoveryTool.IDASAliasInfo alias)
			{
				return alias.ID == Row.Cells[StringTable.ReadString(6529)].Value.ToString();
			}
		}
		
		
		private sealed class GridRowMatchSecond
		{
			public System.Windows.Forms.DataGridViewRow Row;
			
			public GridRowMatchSecond()
			{
			}
			
			/// <summary>
			/// Works the same way as MatchesFirstRowId but reads the cell under a different
			/// string-table key, so another column of the same row can be matched.
			/// </summary>
			internal bool MatchesSecondRowId(RadioDiscoveryTool.IDASAliasInfo alias)
			{
				return alias.ID == Row.Cells[StringTable.ReadString(6555)].Value.ToString();
			}
		}
		
		
		private sealed class NumericIdFilter
		{
			public int Number;
			
			public NumericIdFilter()
			{
			}
			
			/// <summary>
			/// Compares against the decimal text of Number. With the default of 0 it matches only
			/// an ID of "0", and 42 matches "42" but not "042" or " 42".
			/// </summary>
			internal bool MatchesNumber(RadioDiscoveryTool.IDASAliasInfo alias)
			{
				return alias.ID == Number.ToString();
			}
		}
		
		
		private sealed class TextIdFilter
		{
			public string Text;
			
			public TextIdFilter()
			{
			}
			
			/// <summary>
			/// Matches only on exact, case-sensitive equality. A null Text matches only an alias
			/// whose ID is also null.
			/// </summary>
			internal bool MatchesText(RadioDiscoveryTool.IDASAliasInfo alias)
			{
				return alias.ID == Text;
			}

			/// <summary>
			/// Returns the same result as MatchesText for every input.
			/// </summary>
			internal bool MatchesTextAlt(RadioDiscoveryTool.IDASAliasInfo alias)
			{
				return alias.ID == Text;
			}
		}
		
		
		private sealed class NumericIdFilterAlt
		{
			public int Number;
			
			public NumericIdFilterAlt()
			{
			}
			
			internal bool MatchesNumberAlt(RadioDiscoveryTool.IDASAliasInfo alias)
			{
				return alias.ID == Number.ToString();
			}
		}
		
		
		private sealed class TalkGroupAliasKeyMatcher
		{
			public string Text;
			
			public TalkGroupAliasKeyMatcher()
			{
			}
			
			/// <summary>
			/// Uses the same exact comparison as TextIdFilter, against this instance's own Text
			/// field.
			/// </summary>
			internal bool MatchesTextSecond(RadioDiscoveryTool.IDASAliasInfo alias)
			{
				return alias.ID == Text;
			}

			internal bool MatchesTextThird(RadioDiscoveryTool.IDASAliasInfo alias)
			{
				return alias.ID == Text;
			}
		}
		
		
		private sealed class P25GridRowFilter
		{
			public System.Windows.Forms.DataGridViewRow Row;
			
			public P25GridRowFilter()
			{
			}
			
			/// <summary>
			/// Applies the same cell lookup and conversion as GridRowMatchFirst, using the same
			/// string-table key, but to P25 aliases.
			/// </summary>
			internal bool MatchesP25Row(RadioDiscoveryTool.P25AliasInfo alias)
			{
				return alias.ID == Row.Cells[StringTable.ReadString(6529)].Value.ToString();
			}
		}
		
		
		private sealed class P25GridRowFilterAlt
		{
			public System.Windows.Forms.DataGridViewRow Row;
			
			public P25GridRowFilterAlt()
			{
			}
			
			internal bool MatchesP25RowAlt(RadioDiscoveryTool.P25AliasInfo alias)
			{
				return alias.ID == Row.Cells[StringTable.ReadString(6555)].Value.ToString();
			}
		}
		
		
		private sealed class P25NumericIdFilter
		{
			public int Number;
			
			public P25NumericIdFilter()
			{
			}
			
			internal bool MatchesP25Number(RadioDiscoveryTool.P25AliasInfo alias)
			{
				// Follows the decimal-text rule of NumericIdFilter, applied to a P25 alias ID.
				return alias.ID == Number.ToString();
			}
		}
		
		
		private sealed class P25TextIdFilter
		{
			public string Text;
			
			public P25TextIdFilter()
			{
			}
			
			internal bool MatchesP25Text(RadioDiscoveryTool.P25AliasInfo alias)
			{
				// Matches on exact, case-sensitive equality, so "ab" does not match "AB".
				return alias.ID == Text;
			}
			
			internal bool MatchesP25TextAlt(RadioDiscoveryTool.P25AliasInfo alias)
			{
				return alias.ID == Text;
			}
		}
		
		
		private sealed class P25NumericIdFilterAlt
		{
			public int Number;
			
			public P25NumericIdFilterAlt()
			{
			}
			
			internal bool MatchesP25NumberAlt(RadioDiscoveryTool.P25AliasInfo alias)
			{
				return alias.ID == Number.ToString();
			}
		}
		
		
		private sealed class P25TextIdFilterAlt
		{
			public string Text;
			
			public P25TextIdFilterAlt()
			{
			}
			
			internal bool MatchesP25TextSecond(RadioDiscoveryTool.P25AliasInfo alias)
			{
				return alias.ID == Text;
			}
			
			internal bool MatchesP25TextThird(RadioDiscoveryTool.P25AliasInfo alias)
			{
				return alias.ID == Text;
			}
		}
		
		
		private sealed class AliasRowMatcher
		{
			public System.Windows.Forms.DataGridViewRow Row;
			
			public AliasRowMatcher()
			{
			}
			
			internal bool MatchesSatImei(RadioDiscoveryTool.SATAliasInfo alias)
			{
				// Casts the cell Value to string rather than calling ToString. A null cell
				// therefore compares as null and matches a null IMEI, while a non-string Value
				// throws InvalidCastException.
				return alias.IMEI == (string)Row.Cells[StringTable.ReadString(4282)].Value;
			}
		}
		
		
		private sealed class P25IdMatcher
		{
			public uint Number;
			
			public P25IdMatcher()
			{
			}
			
			internal bool MatchesRecordNumber(SimpleAliasRecord record)
			{
				// Converting Number to int leaves values up to int.MaxValue unchanged. In an
				// unchecked context larger values wrap, so 2147483648 becomes -2147483648 before
				// the comparison.
				return record.Number == (int)Number;
			}
			
			internal bool MatchesRecordNumberAlt(SimpleAliasRecord record)
			{
				return record.Number == (int)Number;
			}
		}
		
		
		private sealed class P25DeleteMatcher
		{
			public object Value;
			
			public P25DeleteMatcher()
			{
			}
			
			internal bool MatchesRecordValue(SimpleAliasRecord record)
			{
				// Unboxes Value as int, so the field must hold a boxed int. A boxed long or uint,
				// or a null Value, throws instead of returning false.
				return record.Number == (int)Value;
			}
			
			internal bool MatchesRecordValueAlt(SimpleAliasRecord record)
			{
				return record.Number == (int)Value;
			}
		}
		
		
		private sealed class ExtendedRecordFilter
		{
			public uint Number;
			
			public ExtendedRecordFilter()
			{
			}
			
			internal bool MatchesExtendedNumber(ExtendedAliasRecord record)
			{
				// Matches on UnitId, not Number. Values above int.MaxValue wrap when cast, e.g.
				// 4294967295 becomes -1, so only a UnitId of -1 would match.
				return record.UnitId == (int)Number;
			}
			
			internal bool MatchesExtendedNumberAlt(ExtendedAliasRecord record)
			{
				// Returns the same result as MatchesExtendedNumber.
				return record.UnitId == (int)Number;
			}
		}
		
		
		private sealed class ExtendedRecordObjectFilter
		{
			public object Value;
			
			public ExtendedRecordObjectFilter()
			{
			}
			
			internal bool MatchesExtendedValue(ExtendedAliasRecord record)
			{
				// Matches on UnitId, not Number; the boxed value must be exactly an int or the
				// unbox throws.
				return record.UnitId == (int)Value;
			}
			
			internal bool MatchesExtendedValueAlt(ExtendedAliasRecord record)
			{
				// Returns the same result as MatchesExtendedValue, with the same unboxing
				// requirement.
				return record.UnitId == (int)Value;
			}
		}
		
		
		private sealed class ExtendedRecordNumberFilter
		{
			public uint Number;
			
			public ExtendedRecordNumberFilter()
			{
			}
			
			internal bool MatchesExtendedNumberSecond(ExtendedAliasRecord record)
			{
				// Compares UnitId against Number converted to int, in the same way as
				// ExtendedRecordFilter.
				return record.UnitId == (int)Number;
			}
			
			internal bool MatchesExtendedNumberThird(ExtendedAliasRecord record)
			{
				return record.UnitId == (int)Number;
			}
		}
		
		
		private sealed class SatAliasMatcher
		{
			public string Text;
			
			public SatAliasMatcher()
			{
			}
			
			internal bool MatchesSatImeiText(RadioDiscoveryTool.SATAliasInfo alias)
			{
				// Compares the IMEI directly with the stored text. Unlike AliasRowMatcher, it
				// reads no grid cell.
				return alias.IMEI == Text;
			}
		}
		
		
		private sealed class P25AddMatcher
		{
			public uint Number;
			
			public P25AddMatcher()
			{
			}
			
			internal bool MatchesRecordNumberSecond(SimpleAliasRecord record)
			{
				// Compares Number after the same int conversion as P25IdMatcher.
				return record.Number == (int)Number;
			}
			
			internal bool MatchesRecordNumberThird(SimpleAliasRecord record)
			{
				return record.Number == (int)Number;
			}
		}
	}
	/// <summary>
	/// Plain holder of four independent fields with no validation. Within this file the matchers
	/// read only UnitId, never Number, TenantId or Label.
	/// </summary>
	internal class ExtendedAliasRecord
	{
		
		private int number;
		
		private int tenantId;
		
		private int unitId;
		
		private string label;
		
		public ExtendedAliasRecord()
		{
		}
		internal int Number
		{
			get
			{
				return this.number;
			}
			set
			{
				this.number = value;
			}
		}
		internal int TenantId
		{
			get
			{
				return this.tenantId;
			}
			set
			{
				this.tenantId = value;
			}
		}
		internal int UnitId
		{
			get
			{
				return this.unitId;
			}
			set
			{
				this.unitId = value;
			}
		}
		internal string Label
		{
			get
			{
				return this.label;
			}
			set
			{
				this.label = value;
			}
		}
	}
	/// <summary>
	/// Number is the key that the record matchers here compare, and Text is never read by them.
	/// </summary>
	internal class SimpleAliasRecord
	{
		private int number;
		private string text;
		internal SimpleAliasRecord()
		{
		}
		internal int Number
		{
			get
			{
				return this.number;
			}
			set
			{
				this.number = value;
			}
		}
		internal string Text
		{
			get
			{
				return this.text;
			}
			set
			{
				this.text = value;
			}
		}
	}
}
