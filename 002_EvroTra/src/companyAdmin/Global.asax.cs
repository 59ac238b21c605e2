/*
 * Derives from HttpApplication. ASP.NET binds the Application_ and Session_ methods by name to
 * application start, request begin, end and authentication, errors, session start and end, and
 * shutdown. Every one of these handlers is empty, and the constructor only calls the empty
 * InitializeComponent. Requests therefore run with HttpApplication's default behavior.
 */
namespace companyAdmin
{
    using System;
    using System.Web;
    using System.Web.SessionState;

    public class Global : System.Web.HttpApplication
    {
        public Global()
        {
            //
            // Required for Designer support
            //
            InitializeComponent();
        }
        protected void Application_Start(Object sender, EventArgs e)
        {
        }
        protected void Session_Start(Object sender, EventArgs e)
        {
        }
        protected void Application_BeginRequest(Object sender, EventArgs e)
        {
        }
        protected void Application_EndRequest(Object sender, EventArgs e)
        {
        }
        protected void Application_AuthenticateRequest(Object sender, EventArgs e)
        {
        }
        protected void Application_Error(Object sender, EventArgs e)
        {
        }
        protected void Session_End(Object sender, EventArgs e)
        {
        }
        protected void Application_End(Object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        }
    }
}
