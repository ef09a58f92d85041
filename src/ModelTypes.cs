namespace AliasEditor {
    // Types that the XML data-model family (Node.cs, MetaDataTypes.cs, DronePilotProtocolSchema.cs,
    // ScaleSettings.cs, ElementAndItemTypes.cs, xmlfile.Designer.cs, ...) names but that were not
    // in the source. No job uses the family, so each type has only the shape its users need to
    // compile: bases as the subclasses and XmlInclude lists require, enum members only where one
    // is named.
    //
    // Where a user only declares a member of the type, nothing in the code fixes whether it is a
    // class or an enum. It is an enum where the files call it a value type or a default value
    // (FlaggedElement, SectionElement2), or where its name says kind/mode/style; otherwise a class,
    // which XmlSerializer leaves out of the output while null. An enum with no members cannot be
    // written by XmlSerializer (its value 0 has no name), so writing an object that holds one
    // throws; nothing in the program writes these objects.

    // Node bases -------------------------------------------------------------------------------

    /// <summary>
    /// Base of the item components; ItemBase (ElementAndItemTypes.cs) derives from it.
    /// </summary>
    public abstract class BaseComponent : Node {
    }

    /// <summary>
    /// Base of Layer and LayerGroup; LayerGroup holds a List of Entity.
    /// </summary>
    public abstract class Entity : Node {
    }

    /// <summary>
    /// ItemBase.Metadata; ItemBase creates one in its constructor, so it is a concrete class.
    /// </summary>
    public class ItemMetadata : Node {
    }

    // Node subclasses named in Node's XmlInclude list. NodeVariant28 is also in ItemBase's list,
    // so it derives from ItemBase. Project derives from NodeVariant41; Panel2 creates a
    // NodeVariant08.

    public class NodeVariant08 : Node {
    }

    public class NodeVariant17 : Node {
    }

    public class NodeVariant22 : Node {
    }

    public class NodeVariant23 : Node {
    }

    public class NodeVariant24 : Node {
    }

    public class NodeVariant25 : Node {
    }

    public class NodeVariant28 : ItemBase {
    }

    public class NodeVariant32 : Node {
    }

    public class NodeVariant33 : Node {
    }

    public class NodeVariant34 : Node {
    }

    public class NodeVariant35 : Node {
    }

    public class NodeVariant36 : Node {
    }

    public class NodeVariant38 : Node {
    }

    public class NodeVariant39 : Node {
    }

    public class NodeVariant41 : Node {
    }

    public class NodeVariant42 : Node {
    }

    public class NodeVariant43 : Node {
    }

    public class NodeVariant44 : Node {
    }

    public class NodeVariant45 : Node {
    }

    public class NodeVariant46 : Node {
    }

    // Classes ----------------------------------------------------------------------------------

    /// <summary>
    /// Item type of the Pages/Items/Nodes lists (MetaDataTypes, DronePilotProtocolSchema,
    /// xmlfile.Designer, RootElement*, SectionElement2, GroupElement2, ContainerElement, ...).
    /// </summary>
    public class ChildNode {
    }

    /// <summary>
    /// Created with new in ComplexElement2, DronePilotProtocolSchema, MetaDataTypes, RootElement
    /// and xmlfile.Designer.
    /// </summary>
    public class ProfileBlock {
    }

    /// <summary>
    /// Created with new in ComplexElement2, DronePilotProtocolSchema and MetaDataTypes.
    /// </summary>
    public class GroupBlock {
    }

    /// <summary>
    /// Item type of DronePilotProtocolSchema's Headings list.
    /// </summary>
    public class SectionBlock {
    }

    /// <summary>
    /// Item type of ComplexElement2.Notes and MetaDataTypes' Tags list.
    /// </summary>
    public class FlaggedOption {
    }

    /// <summary>
    /// Item type of ComplexType.Links.
    /// </summary>
    public class LinkItem {
    }

    /// <summary>
    /// Item type of ElementContainer.Extras (XmlIgnore).
    /// </summary>
    public class ExtraItem {
    }

    /// <summary>
    /// Image2.Crop (XmlIgnore; "a loaded picture always has a null Crop").
    /// </summary>
    public class CropRect {
    }

    /// <summary>
    /// RootElement2.Anchor ("left null", "omits null reference members").
    /// </summary>
    public class Hyperlink {
    }

    /// <summary>
    /// TypedElement.Reference ("left null until set").
    /// </summary>
    public class ReferenceTarget {
    }

    /// <summary>
    /// Section.Header in MetaDataTypes ("Header and Footer stay null until they are set").
    /// </summary>
    public class HeaderPart {
    }

    /// <summary>
    /// Section.Footer in MetaDataTypes.
    /// </summary>
    public class FooterPart {
    }

    /// <summary>
    /// ContentNode.Content in MetaDataTypes.
    /// </summary>
    public class NodeContent {
    }

    /// <summary>
    /// ElementNode.Descriptor in ElementAndItemTypes.cs.
    /// </summary>
    public class ElementDescriptor {
    }

    /// <summary>
    /// ElementNode.Options in ElementAndItemTypes.cs.
    /// </summary>
    public class ElementOptions {
    }

    /// <summary>
    /// ChoiceOption.Option in xmlfile.Designer.cs.
    /// </summary>
    public class OptionValue {
    }

    /// <summary>
    /// ValueElement2.Unit.
    /// </summary>
    public class UnitSize {
    }

    /// <summary>
    /// ValueElement2.Scale.
    /// </summary>
    public class Ratio {
    }

    // Enums ------------------------------------------------------------------------------------

    /// <summary>
    /// ScaleSettings.HorizontalAnchor/VerticalAnchor; [DefaultValue(Anchor.Center)] needs a
    /// constant.
    /// </summary>
    public enum Anchor {
        Center,
    }

    /// <summary>
    /// BoxElement.Style.
    /// </summary>
    public enum BorderStyle2 {
        Default,
    }

    /// <summary>
    /// Image2.Compression.
    /// </summary>
    public enum CompressionMode2 {
        None,
    }

    /// <summary>
    /// The Mode member in ElementAndItemTypes.cs.
    /// </summary>
    public enum ItemMode {
        None,
    }

    /// <summary>
    /// Shape2.Kind.
    /// </summary>
    public enum ShapeKind {
        None,
    }

    /// <summary>
    /// Placemark2.Style.
    /// </summary>
    public enum Style2 {
        Default,
    }

    /// <summary>
    /// FlaggedElement.Kind ("ValueKind is a value type").
    /// </summary>
    public enum ValueKind {
    }

    /// <summary>
    /// NamedElement2.Kind in MetaDataTypes.
    /// </summary>
    public enum ElementKind {
    }

    /// <summary>
    /// ContentNode.Style in MetaDataTypes.
    /// </summary>
    public enum NodeStyle {
    }

    /// <summary>
    /// ValueElement2.Mode.
    /// </summary>
    public enum RenderMode {
    }

    /// <summary>
    /// SectionElement2.Border ("left at their default values").
    /// </summary>
    public enum BorderStyle3 {
    }

    /// <summary>
    /// SectionElement2.Placement.
    /// </summary>
    public enum Position {
    }

    /// <summary>
    /// SectionElement2.Visibility.
    /// </summary>
    public enum VisibilityMode {
    }
}
