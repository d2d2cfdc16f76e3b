/*
 * Posts a three-byte file straight to each upload handler and checks both the reply and the file
 * it leaves under the web source tree. Each test deletes its target first, so a file left by an
 * earlier run cannot pass the check.
 */
using System.Net.Http.Headers;

namespace Cosmetics.Tests;

public class HandlerTests
{
    static string Upload(string path, string fileName)
    {
        // No Browser and no cookies here: the form holds one part named 'file', with the given
        // file name and an image/jpeg content type, and the handler's reply body is returned as
        // text.
        var form = new MultipartFormDataContent();
        var file = new ByteArrayContent(new byte[] { 1, 2, 3 });
        file.Headers.ContentType = new MediaTypeHeaderValue("image/jpeg");
        form.Add(file, "file", fileName);
        return new HttpClient().PostAsync(Browser.Root + path, form).Result.Content.ReadAsStringAsync().Result;
    }

    /// <summary>
    /// Resolves a path in src, four folders up from the test output directory.
    /// </summary>
    static string Web(string path) => Path.Combine(AppContext.BaseDirectory, "../../../../src", path);

    [Fact]
    public void PhotoUploadSavesTheFileAsUser()
    {
        File.Delete(Web("admin/photo/userpic/user"));
        Assert.Equal("user", Upload("/admin/photoupload.ashx", "face.jpg"));
        Assert.Equal(3, new FileInfo(Web("admin/photo/userpic/user")).Length);
    }

    [Fact]
    public void VoterUploadSavesUnderTheBookingsName()
    {
        File.Delete(Web("LP/photos/voter/Adhaar77.png"));
        Assert.Equal("Adhaar77.png", Upload("/NorbeRix/LP/dropzone/voterupload.ashx?bid=77", "card.png"));
        Assert.True(File.Exists(Web("LP/photos/voter/Adhaar77.png")));
    }

    [Fact]
    public void VoterUploadRefusesANameLeadingOutOfItsFolderOrAFileThatIsNoImage()
    {
        File.Delete(Web("LP/photos/voter/Adhaar78.aspx"));
        Assert.Equal("", Upload("/NorbeRix/LP/dropzone/voterupload.ashx?bid=78", "card.aspx"));
        Assert.False(File.Exists(Web("LP/photos/voter/Adhaar78.aspx")));
        Assert.Equal("", Upload("/NorbeRix/LP/dropzone/voterupload.ashx?bid=/../../../escaped", "card.png"));
        Assert.False(File.Exists(Web("escaped.png")));
        Assert.False(File.Exists(Web("LP/escaped.png")));
    }
}
