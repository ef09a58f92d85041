/*
 * Handler signature taking a sender object and a MessageEventArgs.
 */
namespace AliasEditor
{
    internal delegate void ValueChangedHandler(object sender, MessageEventArgs e);
}
