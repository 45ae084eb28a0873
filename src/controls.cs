using System.Web;
using System.Web.UI;

// The user controls that the page's designer half names. They are compiled into the page's dll,
// so each is a class of that exact name that writes one plain piece of HTML.
namespace ASP
{
    public class header_patient_ascx : UserControl
    {
        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<h1>Patient Investigation Entry</h1>");
        }
    }

    public class username_ascx : UserControl
    {
        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<div class=\"username\">User: " + HttpUtility.HtmlEncode(System.Convert.ToString(Session["uname"])) + "</div>");
        }
    }

    public class sidemenu_patient_ascx : UserControl
    {
        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<ul class=\"sidemenu\"><li><a href=\"VC_InvestigationEntry.aspx\">Investigation Entry</a></li></ul>");
        }
    }

    public class sidemenu_medical_ascx : UserControl
    {
        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<ul class=\"sidemenu\"><li><a href=\"discharge_details.aspx\">Discharge Details</a></li></ul>");
        }
    }

    public class footer_ascx : UserControl
    {
        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<div class=\"footer\">Hospital patient records</div>");
        }
    }
}
