/*
 * Tests the 2017-to-2016 RSF transposition form end to end. Records with position-marking
 * characters are written to a temporary file whose path goes into the form's file box. The Moteur
 * is then run, and its "<input>.fmt2016.txt" output is read back and checked along with the counts
 * shown in the result box. Other tests cover the erase and quit commands, IniFile reads and
 * writes, and loading the RSF path from the program's ini file.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quatevia.Pmsi.Ini;
using Xunit;

namespace VerifDMT.Tests
{
    public class TestsTransposeRSF2017to2016
    {
        #region Outils

        /// <summary>
        /// Enregistrement du type donné, dont chaque position porte un caractère qui la repère
        /// </summary>
        private static string Enregistrement( char type, int longueur )
        {
            // Index 0 holds the type and each later index i holds the character at i % 36, so
            // Enregistrement('A', 4) gives "A123" and a shifted or dropped slice shows up when
            // compared by position.
            return type + new string(Enumerable.Range(1, longueur - 1).Select(i => "0123456789abcdefghijklmnopqrstuvwxyz"[i % 36]).ToArray());
        }

        /// <summary>
        /// Transpose les lignes comme le bouton Transposer : le formulaire renseigne le Moteur, puis le Moteur est lancé
        /// </summary>
        private static string[] Transpose( TransposeRSF2017to2016 form, params string[] lignes )
        {
            string fichier = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // Written and read back with Encoding.Default, so the "é" appended in the first test
            // must survive the transposition.
            File.WriteAllLines(fichier, lignes, Encoding.Default);
            form.Controls["tbFicRsf"].Text = fichier;
            // The file box is set first so that RenseigneMoteur passes this temporary path to the
            // Moteur.
            form.RenseigneMoteur();
            Assert.True(Moteur.Lancer((RichTextBox)form.Controls["rtbResultTraitement"]));
            return File.ReadAllLines(fichier + ".fmt2016.txt", Encoding.Default);
        }

        #endregion Outils

        [Fact]
        public void Transposer_CoupeChaqueTypeASaLongueur2016()
        {
            // Each type gets its 2017 length; the M line is 127 characters plus "é", 128 in all.
            string[] lignes = { Enregistrement('A', 202), Enregistrement('B', 155), Enregistrement('C', 152), Enregistrement('H', 112),
                                Enregistrement('P', 119), Enregistrement('L', 156), Enregistrement('M', 127) + "é" };
            using ( TransposeRSF2017to2016 form = new TransposeRSF2017to2016() ) {
                string[] resultat = Transpose(form, lignes);

                // Expected 2016 length per type, e.g. A goes from 202 to 174 and M from 128 to
                // 113.
                Assert.Equal(new[] { 174, 124, 126, 97, 104, 141, 113 }, resultat.Select(l => l.Length));
                Assert.Equal(lignes.Select(l => l.Substring(0, 19)), resultat.Select(l => l.Substring(0, 19)));
                // The B record ends with source positions 92 to 96.
                Assert.EndsWith(lignes[1].Substring(92, 5), resultat[1]);
                // For P and L, source positions 37 to 45 move up to position 19, so the characters
                // between are dropped.
                Assert.Equal(lignes[4].Substring(37, 9), resultat[4].Substring(19, 9));
                Assert.Equal(lignes[5].Substring(37, 9), resultat[5].Substring(19, 9));
                Assert.EndsWith("é", resultat[6]);
                Assert.Contains("Nombre d'enregistrements : 7", form.Controls["rtbResultTraitement"].Text);
                Assert.Contains("Nombre d'enregistrements transposés : 7", form.Controls["rtbResultTraitement"].Text);
            }
        }

        [Fact]
        public void Transposer_RecopieLesAutresEnregistrements()
        {
            // A at 174 already has its 2016 length, H at 100 matches neither H length, the line of
            // spaces is blank and Z is not a handled type.
            string[] lignes = { Enregistrement('A', 174), Enregistrement('H', 100), "   ", Enregistrement('Z', 50) };
            using ( TransposeRSF2017to2016 form = new TransposeRSF2017to2016() ) {
                // Recognised-but-untransposed records are copied unchanged, and the blank line is
                // left out.
                Assert.Equal(new[] { lignes[0], lignes[1], lignes[3] }, Transpose(form, lignes));
                // The blank line is not counted, so the 3 records fall one per category; TrimEnd
                // drops the trailing line break.
                Assert.Equal("Nombre d'enregistrements : 3" + Environment.NewLine
                           + "Nombre d'enregistrements transposés : 0" + Environment.NewLine
                           + "Nombre d'enregistrement au format 2016 : 1" + Environment.NewLine
                           + "Nombre d'enregistrement au mauvais format : 1" + Environment.NewLine
                           + "Nombre d'enregistrement au format inconnu : 1",
                             form.Controls["rtbResultTraitement"].Text.TrimEnd());
            }
        }

        [Fact]
        public void EffacerVideLeChamp_QuitterFermeLaFenetre()
        {
            // No using block: closing a shown modeless form disposes it, which the final assert
            // checks.
            TransposeRSF2017to2016 form = new TransposeRSF2017to2016();
            form.Show();
            form.Controls["tbFicRsf"].Text = "rsf.txt";
            ((Button)form.Controls["btnEraseRSF"]).PerformClick();
            Assert.Equal(string.Empty, form.Controls["tbFicRsf"].Text);

            ((ToolStripMenuItem)form.MainMenuStrip.Items[0]).DropDownItems[0].PerformClick();
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void IniFile_RemplaceLaValeurEtGardeLesAutres()
        {
            IniFile ini = new IniFile(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
            ini.Ecrit("Param", "FichierRsf", "a.txt");
            ini.Ecrit("Param", "Autre", "b");
            ini.Ecrit("Section2", "FichierRsf", "c.txt");
            // Rewriting Param/FichierRsf must replace a.txt without touching Autre or the same key
            // in Section2.
            ini.Ecrit("Param", "FichierRsf", "d.txt");

            Assert.Equal("d.txt", ini.Lit("Param", "FichierRsf"));
            Assert.Equal("b", ini.Lit("Param", "Autre"));
            Assert.Equal("c.txt", ini.Lit("Section2", "FichierRsf"));
            // A missing key reads as an empty string.
            Assert.Equal(string.Empty, ini.Lit("Param", "Absente"));
        }

        [Fact]
        public void CaseIni_RelitLeFichierRetenu()
        {
            // L'ini du programme, dans un répertoire temporaire, avec le chemin Windows que forme RepertoiresAppli
            FichiersAppli.CheminFicIniAppli = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName + "\\" + Cst.Param.FicIniAppli;
            new IniFile(FichiersAppli.CheminFicIniAppli).Ecrit(Cst.Param.Section.Param, Cst.Param.Element.FichierRsf, "/tmp/rsf.txt");
            using ( TransposeRSF2017to2016 form = new TransposeRSF2017to2016() ) {
                ((CheckBox)form.Controls["cbIni"]).Checked = true;

                // Once cbIni is ticked, the file box holds the stored path and the result box
                // holds that path with .fmt2016.txt appended.
                Assert.Equal("/tmp/rsf.txt", form.Controls["tbFicRsf"].Text);
                Assert.Equal("/tmp/rsf.txt.fmt2016.txt", form.Controls["tbFicRsfRes"].Text);
            }
        }
    }
}
