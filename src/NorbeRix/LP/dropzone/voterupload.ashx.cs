/*
 * Accepts files posted to the handler and saves each one whose file name maps to an image MIME
 * type into the voter photos folder. Each saved file is named from "Adhaar", the bid query value
 * and the original extension. Before saving, the resolved path must sit directly in that folder.
 * The response is the last saved name as plain text.
 */
using System;
using System.Web;
using System.IO;

namespace NorbeRix.LP.dropzone
{
    public class voterupload : IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            string fpath = HttpContext.Current.Server.MapPath("/LP/photos/voter/");//Save UploadFiles Folder Name
            string[] Allfiles = System.IO.Directory.GetFiles(fpath);
            int FileCount = Allfiles.Length;
            FileCount = FileCount + 1;
            string fname = "";
            foreach (string s in context.Request.Files)
            {
                HttpPostedFile file = context.Request.Files[s];
                string fileName = file.FileName;
                string fileExtension = file.ContentType;
                // The image check uses MimeMapping on the file name's extension, not the content
                // type the browser sent.
                if (!string.IsNullOrEmpty(fileName) && MimeMapping.GetMimeMapping(fileName).StartsWith("image/", StringComparison.OrdinalIgnoreCase))
                {
                    fileExtension = Path.GetExtension(fileName);
                    // Every accepted file in one request gets the same name for a given bid and
                    // extension. For example, bid=42 with photo.jpg gives Adhaar42.jpg.
                    fname = "Adhaar" + HttpContext.Current.Request.QueryString["bid"] + fileExtension;
                    string folder = Path.GetFullPath(HttpContext.Current.Server.MapPath("/LP/photos/voter/"));
                    string pathToSave = Path.GetFullPath(Path.Combine(folder, fname));
                    // If bid carries path segments that move the resolved file out of the folder,
                    // its directory no longer equals the folder with trailing separators removed.
                    // The name is then cleared and that file is skipped.
                    if (!string.Equals(Path.GetDirectoryName(pathToSave), folder.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar), StringComparison.OrdinalIgnoreCase))
                    {
                        fname = "";
                        continue;
                    }
                    file.SaveAs(pathToSave);
                }
            }
            // This is the name of the last accepted file, or an empty string if no file passed
            // both checks.
            context.Response.Write(fname);

        }

        /// <summary>
        /// Returning false means ASP.NET creates a new handler instance for each request.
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
