// Stand-in for the WhatsApp messaging API: takes the form the site posts
// (secret, recipient, message, account, type, shortener), keeps the last message
// sent to each number and answers it at /wa/last?recipient=NUMBER.
using System.Collections.Concurrent;
using System.Web;

public class WhatsApp
{
    readonly ConcurrentDictionary<string, string> last = new ConcurrentDictionary<string, string>();

    public void Send(string form)
    {
        var fields = HttpUtility.ParseQueryString(form);
        var recipient = (fields["recipient"] ?? "").Trim();
        var message = fields["message"] ?? "";
        last[Normalize(recipient)] = message;
        Console.WriteLine("whatsapp to " + recipient + ": " + message);
    }

    public string Last(string recipient) => last.GetValueOrDefault(Normalize(recipient), "");

    // "+91 98765 43210", "919876543210" and "9876543210" name the same phone
    static string Normalize(string number)
    {
        var digits = new string(number.Where(char.IsDigit).ToArray());
        return digits.Length > 10 ? digits[^10..] : digits;
    }
}
