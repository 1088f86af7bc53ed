// Stand-in for the mshtml interop type the account page refresh casts the browser's document to.
// The browser's real document is not one of these, so the cast fails and the caller logs it.
namespace mshtml
{
    public interface DispHTMLDocument
    {
        bool execCommand(string cmdID, bool showUI, object value);
    }
}
