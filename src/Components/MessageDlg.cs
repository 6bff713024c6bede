using System.Windows.Forms;

namespace WelreLix.Components
{
    public enum MsgType
    {
        QuestionYesNo
    }

    /// <summary>
    /// The application's message boxes: a plain message, or a Yes/No question whose answer is returned.
    /// </summary>
    public static class MessageDlg
    {
        public static DialogResult ShowMsg(MsgType AType, string AText)
        {
            return MessageBox.Show(AText, "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        public static void ShowMsg(string AText)
        {
            MessageBox.Show(AText, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
