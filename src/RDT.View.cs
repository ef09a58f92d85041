// AliasEditorForm.cs imports these namespaces; nothing it uses comes from them.
namespace RDT.View
{
}

namespace RDT.View.ConfigTool
{
}
