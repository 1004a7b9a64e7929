/*
 * Holds the settings and result file paths, both in the start-up folder; Moteur.Lancer replaces
 * the result path with one placed beside the input file.
 */
namespace VerifDMT
{
    public class FichiersAppli
    {
        public FichiersAppli()
        {
        }

        public static string CheminFicIniAppli = RepertoiresAppli.Demarrage + Cst.Param.FicIniAppli;
        public static string FichierResultat = RepertoiresAppli.Demarrage + "Resultat.txt";

        public class Rsf
        {
            public Rsf()
            {
            }
        }
    }
}
