/*
 * Shows modal OK-only message boxes: Error uses the error icon and caption, and Asterisk uses the
 * information icon with a prompt caption.
 */
using System.Windows.Forms;

namespace RennoNo.Method
{
    public class Messagem
    {
        public static void Error(string text)
        {
            MessageBox.Show(text, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void Asterisk(string text)
        {
            MessageBox.Show(text, "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
    }
}
