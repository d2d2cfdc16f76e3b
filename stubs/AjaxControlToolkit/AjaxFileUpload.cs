// Stand-in for the AjaxControlToolkit's AjaxFileUpload, which no package registry serves here:
// a plain file input; the file posted with the form raises UploadComplete (before the click
// handlers run) and SaveAs writes it where the handler says.
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    public class AjaxFileUploadEventArgs : EventArgs
    {
        public AjaxFileUploadEventArgs(string fileName) { FileName = fileName; }
        public string FileName { get; private set; }
    }

    public class AjaxFileUpload : WebControl
    {
        HttpPostedFile posted;

        public event EventHandler<AjaxFileUploadEventArgs> UploadComplete;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!Page.IsPostBack) return;
            posted = Page.Request.Files[UniqueID];
            if (posted != null && posted.ContentLength > 0 && UploadComplete != null)
                UploadComplete(this, new AjaxFileUploadEventArgs(posted.FileName));
        }

        public void SaveAs(string fileName)
        {
            posted.SaveAs(fileName);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (Page.Form != null) Page.Form.Enctype = "multipart/form-data";
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "file");
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
        }
    }
}
