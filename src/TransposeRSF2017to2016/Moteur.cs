/*
 * Rewrites a fixed-width record file from a longer layout to a shorter one, line by line. The
 * first character of each non-blank line, in either case, picks a record type. A line of that
 * type's long length has fields cut out, and for B, P and L one field moved; a line of the short
 * length is copied unchanged; any other line is copied as it is. Moteur.FichierRsf must be set
 * before Lancer runs; Lancer writes the output beside the input and reports per-outcome counts in
 * the given rich text box.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace VerifDMT
{
    public class Moteur
    {
        /// <summary>
        /// Static, so it keeps its value between runs; the caller must set it before each call to
        /// Lancer.
        /// </summary>
        private static string _fichierRSF;
        public static string FichierRsf
        {
            get { return _fichierRSF; }
            set { _fichierRSF = value; }
        }

        public Moteur()
        {
        }

        /// <summary>
        /// Returns true once the whole file is converted and the counts are shown in rtb; any
        /// exception, such as a missing input or an I/O error, is shown in a message box and yields
        /// false, leaving rtb untouched.
        /// </summary>
        public static Boolean Lancer(RichTextBox rtb)
        {
            string ligne = null;
            string noType = null;
            string newLine = null;
            string dirgrp = null;
            string newLine1 = null;
            string newLine2 = null;
            // Every non-blank line raises nbLigneLues and exactly one of the other four counters,
            // so those four always add up to nbLigneLues.
            int nbLigneLues = 0;
            int nbLigneOk = 0;
            int nbLigneTransposees = 0;
            int nbLigneNOk = 0;
            int nbLigneInc = 0;
            string resultat = null;

            try
            {
                // The input is opened first, so a missing input fails before any output file is
                // created; both files use Encoding.Default, the same code page on each side.
                using (StreamReader fichTrRsf = new StreamReader(FichierRsf, Encoding.Default))
                {
                    FichiersAppli.FichierResultat = FichierRsf + ".fmt2016.txt";
                    // append is false, so an existing output file of that name is overwritten.
                    using (StreamWriter fichRes = new StreamWriter(FichiersAppli.FichierResultat, false, Encoding.Default))
                    {
                        // ReadLine drops each line ending and WriteLine adds Environment.NewLine,
                        // so the output uses the platform line break whatever the input used.
                        while ((ligne = fichTrRsf.ReadLine()) != null)
                        {
                            // Empty or whitespace-only lines are neither counted nor written, so
                            // they disappear from the output.
                            if (ligne.Trim() != string.Empty)
                            {
                                nbLigneLues++;
                                // The line holds at least one non-space character, so this cannot
                                // fail; a line starting with a space yields " " and falls to the
                                // default case.
                                noType = ligne.Substring(0, 1);
                                switch (noType.ToUpper())
                                {

                                    case "A":
                                        // Cuts go from the rightmost field leftwards, so each
                                        // index still refers to the original layout: removing
                                        // 174-182 (9) gives 193, then 169 gives 192, 71 gives 191,
                                        // 67-68 gives 189 and 48-62 (15) gives 174, the length
                                        // accepted below as already converted. Reordering the
                                        // steps would shift the later indices.
                                        if(ligne.Length==202)
                                        {
                                            newLine = ligne.Substring(0, 174) + ligne.Substring(183);  //A part éliminer le champ billing no provenance (longueur : 9)
                                            newLine=newLine.Substring(0, 169) + newLine.Substring(170); //Part éliminer le flag no prescripteur rempli
                                            newLine = newLine.Substring(0, 71) + newLine.Substring(72); //Partie éliminer champ num chambre (2) et bio (0)
                                            newLine = newLine.Substring(0, 67) + newLine.Substring(69);
                                            newLine = newLine.Substring(0, 48) + newLine.Substring(63); //part eliminer le champ ALD(no uf) du patient
                                            nbLigneTransposees++;
                                        }
                                        else if (ligne.Length == 174)
                                        {
                                            // A line already at the short length is passed through
                                            // and counted as already converted.
                                            newLine = ligne;
                                            nbLigneOk++;
                                        }
                                        else
                                        {
                                            // Any other length is copied untouched and counted as
                                            // wrong format; each known type follows this rule.
                                            newLine = ligne;
                                            nbLigneNOk++;
                                        }
                                            
                                        break;

                                    case "B":
                                        if(ligne.Length==155)
                                        {
                                            // The 5 characters at 92-96 are saved first because
                                            // the second cut deletes them. For 155 characters:
                                            // removing 140-154 leaves 140 (Substring(155) returns
                                            // an empty string here), removing 91-96 leaves 134,
                                            // removing 46-60 leaves 119, and appending the saved
                                            // field gives 124, the short B length.
                                            dirgrp = ligne.Substring(92, 5); // Recupérer le champ Direction de groupe 
                                            newLine = ligne.Substring(0, 140) + ligne.Substring(155);  // Partie à éliminer le champ interne nac (longueur:10) et siret(14) du patient
                                            newLine1 = newLine.Substring(0, 91) + newLine.Substring(97);  //Supprimer le champ groupage (0)
                                            newLine2 = newLine1.Substring(0, 46) + newLine1.Substring(61);   //Supprimer le champ ALD (016) du médecin 
                                            newLine = newLine2 + dirgrp;
                                            nbLigneTransposees++;
                                        }
                                        else if (ligne.Length == 124)
                                        {
                                            newLine = ligne;
                                            nbLigneOk++;
                                        }
                                        else
                                        {
                                            newLine = ligne;
                                            nbLigneNOk++;
                                        }

                                            break;

                                    case "C":
                                        if(ligne.Length==152)
                                        {
                                            // 152 minus 134-144 (11) is 141, minus 46-60 (15) is
                                            // 126, the short C length; the right-hand cut comes
                                            // first so 46 still points at the original position.
                                            newLine = ligne.Substring(0, 134) + ligne.Substring(145);  // Partie à éliminer le champ ALD du diagnostic (0)
                                            newLine = newLine.Substring(0, 46) + newLine.Substring(61);  //Supprimer le champ ALD (016) du médecin 
                                            nbLigneTransposees++;
                                        }
                                        else if (ligne.Length == 126)
                                        {
                                            newLine = ligne;
                                            nbLigneOk++;
                                        }
                                        else
                                        {
                                            newLine = ligne;
                                            nbLigneNOk++;
                                        }
                                            break;

                                    case "H":
                                        if(ligne.Length==112)
                                        {
                                            // Removing 46-60 (15 characters) turns 112 into 97,
                                            // the short H length.
                                            newLine = ligne.Substring(0, 46) + ligne.Substring(61);  //Supprimer le champ ALD (016) du médecin 
                                            nbLigneTransposees++;
                                        }
                                        else if (ligne.Length == 97)
                                        {
                                            newLine = ligne;
                                            nbLigneOk++;
                                        }
                                        else
                                        {
                                            newLine = ligne;
                                            nbLigneNOk++;
                                        }                                          

                                        break;

                                    case "P":
                                        if(ligne.Length==119)
                                        {  
                                            // The 9 characters at 37-45 are saved, then 37-60 (24)
                                            // is removed, leaving 95. The saved field is
                                            // reinserted after the first 19 characters, and
                                            // Substring(19, 76) takes exactly the remaining 76,
                                            // giving 19 + 9 + 76 = 104, the short P length.
                                            dirgrp = ligne.Substring(37, 9); // Recupérer le champ Direction de groupe 
                                            newLine = ligne.Substring(0, 37) + ligne.Substring(61);  // Sortir le champ interne NAC (24) et siret (16)
                                            newLine2 = newLine.Substring(0, 19);
                                            newLine = newLine.Substring(19, 76);
                                            newLine = newLine2 + dirgrp + newLine;                                            
                                            nbLigneTransposees++;
                                        }
                                        else if (ligne.Length == 104)
                                        {
                                            newLine = ligne;
                                            nbLigneOk++;
                                        }
                                        else
                                        {
                                            newLine = ligne;
                                            nbLigneNOk++;
                                        }

                                            break;

                                    case "L":
                                        if(ligne.Length==156)
                                        {
                                            // Same moves as P on a longer line: 156 minus 37-60
                                            // leaves 132, and 19 + 9 + 113 gives 141, the short L
                                            // length; the count in Substring(19, 113) must equal
                                            // that remainder or the call throws.
                                            dirgrp = ligne.Substring(37, 9); // Recupérer le champ Direction de groupe 
                                            newLine = ligne.Substring(0, 37) + ligne.Substring(61);  // Sortir le champ interne NAC (24) et siret (16)
                                            newLine2 = newLine.Substring(0, 19);
                                            newLine = newLine.Substring(19, 113);
                                            newLine = newLine2 + dirgrp + newLine;
                                            nbLigneTransposees++;
                                        }
                                        else if (ligne.Length == 141)
                                        {
                                            newLine = ligne;
                                            nbLigneOk++;
                                        }
                                        else
                                        {
                                            newLine = ligne;
                                            nbLigneNOk++;
                                        }

                                            break;

                                    case "M":
                                        if (ligne.Length == 128)
                                        {
                                            // 128 minus 46-60 (15 characters) gives 113, the short
                                            // M length.
                                            newLine = ligne.Substring(0, 46) + ligne.Substring(61);  //Supprimer le champ ALD (016) du médecin 
                                            nbLigneTransposees++;
                                        }
                                        else if (ligne.Length == 113)
                                        {
                                            newLine = ligne;
                                            nbLigneOk++;
                                        }
                                        else
                                        {
                                            newLine = ligne;
                                            nbLigneNOk++;
                                        }

                                            break;
                                    // Lines whose first character is not one of the seven known
                                    // letters are copied as they are and counted separately.
                                    default:
                                        newLine = ligne;
                                        nbLigneInc++;
                                        break;
                                }
                                // Exactly one line is written per counted input line, so output
                                // lines and nbLigneLues match.
                                fichRes.WriteLine(newLine);
                            }
                        }
                    }
                }

                // The summary is built only after both files are closed, so it describes a
                // complete output file.
                resultat = "Nombre d'enregistrements : " + nbLigneLues + Environment.NewLine;
                resultat = resultat + "Nombre d'enregistrements transposés : " + nbLigneTransposees + Environment.NewLine;
                resultat = resultat + "Nombre d'enregistrement au format 2016 : " + nbLigneOk + Environment.NewLine;
                resultat = resultat + "Nombre d'enregistrement au mauvais format : " + nbLigneNOk + Environment.NewLine;
                resultat = resultat + "Nombre d'enregistrement au format inconnu : " + nbLigneInc + Environment.NewLine;
                rtb.Text = resultat;
                return true;
            }
            catch (Exception e)
            {
                // The using blocks have already disposed both streams, so lines written before the
                // failure remain in the output file.
                MessageBox.Show("Une erreur s'est produite pendant le traitement" + Environment.NewLine + e.Message);
                return false;
            }
        }
    }
}
