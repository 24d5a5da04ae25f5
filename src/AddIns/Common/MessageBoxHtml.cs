/*
 * Strips HTML markup from message text and shows the result in a Windows Forms message box; Show
 * runs its text through GetTextFromHTML first.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace ObroVik.AddIns.Common
{
  public class MessageBoxHtml
  {
    public static string GetTextFromHTML(string HtmlFormattedText)
    {
      string result = HtmlFormattedText;

      // Text without any tag-like sequence is returned unchanged, keeping its own line breaks.
      if (Regex.IsMatch(result, @"<[^>]+>"))
      {
        // remove new lines and carriage returns.
        StringBuilder sbHtml = new StringBuilder(result);
        // Line breaks are flattened before <br> becomes a carriage return, so only <br> breaks
        // lines: "a\n<br>b" gives "a \rb".
        sbHtml.Replace("\n", " ");
        sbHtml.Replace("\r", " ");
        result = sbHtml.ToString();

        // <br> --> Char 13
        result = Regex.Replace(result, "<br>", "\r", RegexOptions.IgnoreCase);

        // remove html tags: <tags>
        result = Regex.Replace(result, @"<[^>]+>", string.Empty, RegexOptions.IgnoreCase);
      }

      return result;
    }

    public static System.Windows.Forms.DialogResult Show(string text, string caption, System.Windows.Forms.MessageBoxButtons buttons, System.Windows.Forms.MessageBoxIcon icon)
    {
      return System.Windows.Forms.MessageBox.Show(GetTextFromHTML(text), caption, buttons, icon);
    }
  }
}
