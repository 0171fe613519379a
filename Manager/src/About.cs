/*
 * Shows a modal information box with the product name and version read from the application,
 * titled with the resource title string.
 */
using System.Windows.Forms;

namespace DRAVONOR
{
    /// <summary>
    /// バージョン情報ダイアログ
    /// </summary>
    public static class About
    {
        public static void ShowAbout()
        {
            MessageBox.Show(string.Format("{0}\nVersion {1}", Application.ProductName, Application.ProductVersion),
                Properties.Resources.TitleBarString, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
