namespace EvroTra.menu
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		A date picker: a text box that a picked calendar day fills. CalendarDate is the
	///		text of the date, "" when no date is picked.
	/// </summary>
	public class DateControl : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.TextBox txtDate;
		protected System.Web.UI.WebControls.Calendar calDate;

		public string CalendarDate
		{
			get { return txtDate.Text.Trim(); }
			set { txtDate.Text = value; }
		}

		private void calDate_SelectionChanged(object sender, System.EventArgs e)
		{
			txtDate.Text = calDate.SelectedDate.ToString("dd-MMM-yyyy");
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
			this.calDate.SelectionChanged += new System.EventHandler(this.calDate_SelectionChanged);
		}
		#endregion
	}
}
