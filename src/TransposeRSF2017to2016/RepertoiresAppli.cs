/*
 * Start-up folder with a trailing backslash, prefixed to each path in FichiersAppli.
 */
namespace VerifDMT
{
    public class RepertoiresAppli
    {
        public RepertoiresAppli()
        {
        }

        public static string Demarrage = System.Windows.Forms.Application.StartupPath + "\\";
    }
}
