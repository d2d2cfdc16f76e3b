/*
 * Receives uploaded files and saves each one with a non-empty file name into /admin/photo/userpic/
 * under the fixed name "user", then writes that name back as plain text. Because every saved file
 * gets the same name, the last one in the request is the one left on disk. When no named file
 * arrives, the response body is empty.
 */
using System.Web;
using System.IO;
using System.Drawing.Imaging;
namespace Cosmetics.admin
{
    public class photoupload : IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            string strPathPhotoFolder1 = HttpContext.Current.Server.MapPath("/admin/photo/userpic/");
            string[] fileslist = System.IO.Directory.GetFiles(strPathPhotoFolder1);
            int num = fileslist.Length;
            num = num + 1;
            string filename = "";
            // Enumerating Request.Files yields its keys, so each one is used to fetch the posted
            // file.
            foreach (string s in context.Request.Files)
            {

                HttpPostedFile file = context.Request.Files[s];
                string fileName = file.FileName;
                string fileContentType = file.ContentType;



                if (!string.IsNullOrEmpty(fileName))
                {
                    fileContentType = Path.GetExtension(fileName);
                    filename = "user";

                    string path1 = HttpContext.Current.Server.MapPath("/admin/photo/userpic/") + filename;
                    file.SaveAs(path1);
                }

            }
            // Writes "user" if at least one file was saved, and "" otherwise.
            context.Response.Write(filename);



        }

        /// <summary>
        /// Returning false means ASP.NET does not reuse this instance for other requests.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
