namespace Message
{
    using System.Web;
    using System.Web.UI;

    /// <summary>
    /// Shows a text to the user as a browser alert on the page that answers the request.
    /// </summary>
    public class MessageBox
    {
        public static void Show(string text)
        {
            Page page = HttpContext.Current.Handler as Page;
            if (page == null)
                return;
            string key = "MessageBox" + HttpContext.Current.Items.Count;
            HttpContext.Current.Items[key] = text;
            page.ClientScript.RegisterStartupScript(typeof(MessageBox), key,
                "alert('" + HttpUtility.JavaScriptStringEncode(text) + "');", true);
        }
    }
}
