namespace AliasEditor
{
	#pragma warning disable 1591

	public class Document3 {
		
		private System.Collections.Generic.List<ChildNode> itemsField;
		
		private System.Collections.Generic.List<ItemElement> groupsField;
		
		private System.Collections.Generic.List<ValueElement2> parametersField;
		
		private System.Collections.Generic.List<ReferenceElement2> valuesField;
		
		private System.Collections.Generic.List<string> textField;
		
		private string identifierField;
		
		private System.Collections.Generic.List<System.Xml.XmlAttribute> anyAttributesField;
		
		public Document3() {
			this.anyAttributesField = new System.Collections.Generic.List<System.Xml.XmlAttribute>();
			this.textField = new System.Collections.Generic.List<string>();
			this.valuesField = new System.Collections.Generic.List<ReferenceElement2>();
			this.parametersField = new System.Collections.Generic.List<ValueElement2>();
			this.groupsField = new System.Collections.Generic.List<ItemElement>();
			this.itemsField = new System.Collections.Generic.List<ChildNode>();
		}
		
		public System.Collections.Generic.List<ChildNode> Items {
			get {
				return this.itemsField;
			}
			set {
				this.itemsField = value;
			}
		}
		
		public System.Collections.Generic.List<ItemElement> Groups {
			get {
				return this.groupsField;
			}
			set {
				this.groupsField = value;
			}
		}
		
		public System.Collections.Generic.List<ValueElement2> Parameters {
			get {
				return this.parametersField;
			}
			set {
				this.parametersField = value;
			}
		}
		
		public System.Collections.Generic.List<ReferenceElement2> Values {
			get {
				return this.valuesField;
			}
			set {
				this.valuesField = value;
			}
		}
		
		[global::System.Xml.Serialization.XmlTextAttribute()]
		public System.Collections.Generic.List<string> Text {
			get {
				return this.textField;
			}
			set {
				this.textField = value;
			}
		}
		
		public string Identifier {
			get {
				return this.identifierField;
			}
			set {
				this.identifierField = value;
			}
		}
		
		[global::System.Xml.Serialization.XmlAnyAttributeAttribute()]
		public System.Collections.Generic.List<System.Xml.XmlAttribute> AnyAttributes {
			get {
				return this.anyAttributesField;
			}
			set {
				this.anyAttributesField = value;
			}
		}
	}
	
	public class NameValue {
		
		private string nameField;
		
		private string identifierField;
		
		private System.Collections.Generic.List<System.Xml.XmlAttribute> anyAttributesField;
		
		private System.Collections.Generic.List<string> textField;
		
		public NameValue() {
			this.textField = new System.Collections.Generic.List<string>();
			this.anyAttributesField = new System.Collections.Generic.List<System.Xml.XmlAttribute>();
		}
		
		public string Name {
			get {
				return this.nameField;
			}
			set {
				this.nameField = value;
			}
		}
		
		public string Identifier {
			get {
				return this.identifierField;
			}
			set {
				this.identifierField = value;
			}
		}
		
		[global::System.Xml.Serialization.XmlAnyAttributeAttribute()]
		public System.Collections.Generic.List<System.Xml.XmlAttribute> AnyAttributes {
			get {
				return this.anyAttributesField;
			}
			set {
				this.anyAttributesField = value;
			}
		}
		
		[global::System.Xml.Serialization.XmlTextAttribute()]
		public System.Collections.Generic.List<string> Text {
			get {
				return this.textField;
			}
			set {
				this.textField = value;
			}
		}
	}
	
	public class CodeValue {
		
		private string nameField;
		
		private string identifierField;
		
		private System.Collections.Generic.List<System.Xml.XmlAttribute> anyAttributesField;
		
		private System.Collections.Generic.List<string> textField;
		
		public CodeValue() {
			this.textField = new System.Collections.Generic.List<string>();
			this.anyAttributesField = new System.Collections.Generic.List<System.Xml.XmlAttribute>();
		}
		
		public string Name {
			get {
				return this.nameField;
			}
			set {
				this.nameField = value;
			}
		}
		
		public string Identifier {
			get {
				return this.identifierField;
			}
			set {
				this.identifierField = value;
			}
		}
		
		[global::System.Xml.Serialization.XmlAnyAttributeAttribute()]
		public System.Collections.Generic.List<System.Xml.XmlAttribute> AnyAttributes {
			get {
				return this.anyAttributesField;
			}
			set {
				this.anyAttributesField = value;
			}
		}
		
		[global::System.Xml.Serialization.XmlTextAttribute()]
		public System.Collections.Generic.List<string> Text {
			get {
				return this.textField;
			}
			set {
				this.textField = value;
			}
		}
	}
	
	public class KeyValue {
		
		private string nameField;
		
		private string identifierField;
		
		private System.Collections.Generic.List<System.Xml.XmlAttribute> anyAttributesField;
		
		private System.Collections.Generic.List<string> textField;
		
		public KeyValue() {
			this.textField = new System.Collections.Generic.List<string>();
			this.anyAttributesField = new System.Collections.Generic.List<System.Xml.XmlAttribute>();
		}
		
		public string Name {
			get {
				return this.nameField;
			}
			set {
				this.nameField = value;
			}
		}
		
		public string Identifier {
			get {
				return this.identifierField;
			}
			set {
				this.identifierField = value;
			}
		}
		
		[global::System.Xml.Serialization.XmlAnyAttributeAttribute()]
		public System.Collections.Generic.List<System.Xml.XmlAttribute> AnyAttributes {
			get {
				return this.anyAttributesField;
			}
			set {
				this.anyAttributesField = value;
			}
		}
		
		[global::System.Xml.Serialization.XmlTextAttribute()]
		public System.Collections.Generic.List<string> Text {
			get {
				return this.textField;
			}
			set {
				this.textField = value;
			}
		}
	}
	
	public class LabelValue {
		
		private string nameField;
		
		private string identifierField;
		
		private System.Collections.Generic.List<System.Xml.XmlAttribute> anyAttributesField;
		
		private System.Collections.Generic.List<string> textField;
		
		public LabelValue() {
			this.textField = new System.Collections.Generic.List<string>();
			this.anyAttributesField = new System.Collections.Generic.List<System.Xml.XmlAttribute>();
		}
		
		public string Name {
			get {
				return this.nameField;
			}
			set {
				this.nameField = value;
			}
		}
		
		public string Identifier {
			get {
				return this.identifierField;
			}
			set {
				this.identifierField = value;
			}
		}
		
		[global::System.Xml.Serialization.XmlAnyAttributeAttribute()]
		public System.Collections.Generic.List<System.Xml.XmlAttribute> AnyAttributes {
			get {
				return this.anyAttributesField;
			}
			set {
				this.anyAttributesField = value;
			}
		}
		
		[global::System.Xml.Serialization.XmlTextAttribute()]
		public System.Collections.Generic.List<string> Text {
			get {
				return this.textField;
			}
			set {
				this.textField = value;
			}
		}
	}
	
	public class TagValue {
		
		private string nameField;
		
		private string identifierField;
		
		private System.Collections.Generic.List<System.Xml.XmlAttribute> anyAttributesField;
		
		private System.Collections.Generic.List<string> textField;
		
		public TagValue() {
			this.textField = new System.Collections.Generic.List<string>();
			this.anyAttributesField = new System.Collections.Generic.List<System.Xml.XmlAttribute>();
		}
		
		public string Name {
			get {
				return this.nameField;
			}
			set {
				this.nameField = value;
			}
		}
		
		public string Identifier {
			get {
				return this.identifierField;
			}
			set {
				this.identifierField = value;
			}
		}
		
		[global::System.Xml.Serialization.XmlAnyAttributeAttribute()]
		public System.Collections.Generic.List<System.Xml.XmlAttribute> AnyAttributes {
			get {
				return this.anyAttributesField;
			}
			set {
				this.anyAttributesField = value;
			}
		}
		
		[global::System.Xml.Serialization.XmlTextAttribute()]
		public System.Collections.Generic.List<string> Text {
			get {
				return this.textField;
			}
			set {
				this.textField = value;
			}
		}
	}
	
	public class Section2 {
		
		private System.Collections.Generic.List<ChildNode> itemsField;
		
		private NameValue titleField;
		
		private CodeValue codeField;
		
		private System.Collections.Generic.List<KeyValue> keyValuesField;
		
		private LabelValue labelField;
		
		private TagValue tagField;
		
		private System.Collections.Generic.List<System.Xml.XmlElement> elementsField;
		
		private string nameField;
		
		private System.Collections.Generic.List<System.Xml.XmlAttribute> anyAttributesField;
		
		public Section2() {
			this.anyAttributesField = new System.Collections.Generic.List<System.Xml.XmlAttribute>();
			this.elementsField = new System.Collections.Generic.List<System.Xml.XmlElement>();
			this.tagField = new TagValue();
			this.labelField = new LabelValue();
			this.keyValuesField = new System.Collections.Generic.List<KeyValue>();
			this.codeField = new CodeValue();
			this.titleField = new NameValue();
			this.itemsField = new System.Collections.Generic.List<ChildNode>();
		}
		
		public System.Collections.Generic.List<ChildNode> Items {
			get {
				return this.itemsField;
			}
			set {
				this.itemsField = value;
			}
		}
		
		public NameValue Title {
			get {
				return this.titleField;
			}
			set {
				this.titleField = value;
			}
		}
		
		public CodeValue Code {
			get {
				return this.codeField;
			}
			set {
				this.codeField = value;
			}
		}
		
		public System.Collections.Generic.List<KeyValue> KeyValues {
			get {
				return this.keyValuesField;
			}
			set {
				this.keyValuesField = value;
			}
		}
		
		public LabelValue Label {
			get {
				return this.labelField;
			}
			set {
				this.labelField = value;
			}
		}
		
		public TagValue Tag {
			get {
				return this.tagField;
			}
			set {
				this.tagField = value;
			}
		}
		
		[global::System.Xml.Serialization.XmlAnyElementAttribute()]
		public System.Collections.Generic.List<System.Xml.XmlElement> Elements {
			get {
				return this.elementsField;
			}
			set {
				this.elementsField = value;
			}
		}
		
		public string Name {
			get {
				return this.nameField;
			}
			set {
				this.nameField = value;
			}
		}
		
		[global::System.Xml.Serialization.XmlAnyAttributeAttribute()]
		public System.Collections.Generic.List<System.Xml.XmlAttribute> AnyAttributes {
			get {
				return this.anyAttributesField;
			}
			set {
				this.anyAttributesField = value;
			}
		}
	}
	
	public class ConfigNode {
		
		private System.Collections.Generic.List<ChildNode> itemsField;
		
		private System.Collections.Generic.List<TitleValue> titleValuesField;
		
		private ChoiceOption choiceField;
		
		private object payloadField;
		
		private RootElement2 linkField;
		
		private ComplexElement2 referenceField;
		
		private ConfigNode childField;
		
		private ProfileBlock specField;
		
		private System.Collections.Generic.List<System.Xml.XmlElement> elementsField;
		
		private string nameField;
		
		private string categoryField;
		
		private string summaryField;
		
		private string remarkField;
		
		private System.Collections.Generic.List<System.Xml.XmlAttribute> anyAttributesField;
		
		public ConfigNode() {
			this.anyAttributesField = new System.Collections.Generic.List<System.Xml.XmlAttribute>();
			this.elementsField = new System.Collections.Generic.List<System.Xml.XmlElement>();
			this.specField = new ProfileBlock();
			this.referenceField = new ComplexElement2();
			this.linkField = new RootElement2();
			this.choiceField = new ChoiceOption();
			this.titleValuesField = new System.Collections.Generic.List<TitleValue>();
			this.itemsField = new System.Collections.Generic.List<ChildNode>();
		}
		
		public System.Collections.Generic.List<ChildNode> Items {
			get {
				return this.itemsField;
			}
			set {
				this.itemsField = value;
			}
		}
		
		public System.Collections.Generic.List<TitleValue> TitleValues {
			get {
				return this.titleValuesField;
			}
			set {
				this.titleValuesField = value;
			}
		}
		
		public ChoiceOption Choice {
			get {
				return this.choiceField;
			}
			set {
				this.choiceField = value;
			}
		}
		
		public object Payload {
			get {
				return this.payloadField;
			}
			set {
				this.payloadField = value;
			}
		}
		
		public RootElement2 Link {
			get {
				return this.linkField;
			}
			set {
				this.linkField = value;
			}
		}
		
		public ComplexElement2 Reference {
			get {
				return this.referenceField;
			}
			set {
				this.referenceField = value;
			}
		}
		
		public ConfigNode Child {
			get {
				return this.childField;
			}
			set {
				this.childField = value;
			}
		}
		
		public ProfileBlock Spec {
			get {
				return this.specField;
			}
			set {
				this.specField = value;
			}
		}
		
		[global::System.Xml.Serialization.XmlAnyElementAttribute()]
		public System.Collections.Generic.List<System.Xml.XmlElement> Elements {
			get {
				return this.elementsField;
			}
			set {
				this.elementsField = value;
			}
		}
		
		public string Name {
			get {
				return this.nameField;
			}
			set {
				this.nameField = value;
			}
		}
		
		public string Category {
			get {
				return this.categoryField;
			}
			set {
				this.categoryField = value;
			}
		}
		
		public string Summary {
			get {
				return this.summaryField;
			}
			set {
				this.summaryField = value;
			}
		}
		
		public string Remark {
			get {
				return this.remarkField;
			}
			set {
				this.remarkField = value;
			}
		}
		
		[global::System.Xml.Serialization.XmlAnyAttributeAttribute()]
		public System.Collections.Generic.List<System.Xml.XmlAttribute> AnyAttributes {
			get {
				return this.anyAttributesField;
			}
			set {
				this.anyAttributesField = value;
			}
		}
	}
	
	public class TitleValue {
		
		private string nameField;
		
		private string identifierField;
		
		private System.Collections.Generic.List<System.Xml.XmlAttribute> anyAttributesField;
		
		private System.Collections.Generic.List<string> textField;
		
		public TitleValue() {
			this.textField = new System.Collections.Generic.List<string>();
			this.anyAttributesField = new System.Collections.Generic.List<System.Xml.XmlAttribute>();
		}
		
		public string Name {
			get {
				return this.nameField;
			}
			set {
				this.nameField = value;
			}
		}
		
		public string Identifier {
			get {
				return this.identifierField;
			}
			set {
				this.identifierField = value;
			}
		}
		
		[global::System.Xml.Serialization.XmlAnyAttributeAttribute()]
		public System.Collections.Generic.List<System.Xml.XmlAttribute> AnyAttributes {
			get {
				return this.anyAttributesField;
			}
			set {
				this.anyAttributesField = value;
			}
		}
		
		[global::System.Xml.Serialization.XmlTextAttribute()]
		public System.Collections.Generic.List<string> Text {
			get {
				return this.textField;
			}
			set {
				this.textField = value;
			}
		}
	}
	
	public class ChoiceOption {
		
		private OptionValue optionField;
		
		private bool isEnabledField;
		
		private string identifierField;
		
		private System.Collections.Generic.List<System.Xml.XmlAttribute> anyAttributesField;
		
		private System.Collections.Generic.List<string> textField;
		
		public ChoiceOption() {
			this.textField = new System.Collections.Generic.List<string>();
			this.anyAttributesField = new System.Collections.Generic.List<System.Xml.XmlAttribute>();
		}
		
		public OptionValue Option {
			get {
				return this.optionField;
			}
			set {
				this.optionField = value;
			}
		}
		
		[global::System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool IsEnabled {
			get {
				return this.isEnabledField;
			}
			set {
				this.isEnabledField = value;
			}
		}
		
		public string Identifier {
			get {
				return this.identifierField;
			}
			set {
				this.identifierField = value;
			}
		}
		
		[global::System.Xml.Serialization.XmlAnyAttributeAttribute()]
		public System.Collections.Generic.List<System.Xml.XmlAttribute> AnyAttributes {
			get {
				return this.anyAttributesField;
			}
			set {
				this.anyAttributesField = value;
			}
		}
		
		[global::System.Xml.Serialization.XmlTextAttribute()]
		public System.Collections.Generic.List<string> Text {
			get {
				return this.textField;
			}
			set {
				this.textField = value;
			}
		}
	}
	
	#pragma warning restore 1591
}
