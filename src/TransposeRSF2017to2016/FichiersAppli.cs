namespace VerifDMT
{
    public class FichiersAppli
    {
        public FichiersAppli()
        {
        }

        public static string CheminFicIniAppli = RepertoiresAppli.Demarrage + "TransposeRSF2017to2016.ini";
        public static string FichierResultat = RepertoiresAppli.Demarrage + "Resultat.txt";

        public class Rsf
        {
            public Rsf()
            {
            }
        }
    }
}
