/*
 * Window through which the user picks a record file and starts its conversion. The file comes
 * either from a file dialog or from the path last saved in the settings file. The chosen path is
 * written back to the settings file and the output name is shown beside it. Transposer checks the
 * path, copies it into Moteur and runs Moteur.Lancer, whose counts appear in the rich text box.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quatevia.Pmsi.Ini;

namespace VerifDMT
{
    public class TransposeRSF2017to2016 : Form
    {
                #region Declarations

        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnLancer;
        private Button btnEraseRSF;
        internal Button btnRSF;
        private TextBox tbFicRsf;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fichierToolStripMenuItem;
        private ToolStripMenuItem quitterMnu;
        private Label label1;
        private TextBox tbFicRsfRes;
        private Label label3;
        private RichTextBox rtbResultTraitement;
        private CheckBox cbIni;
        private System.ComponentModel.Container components;
        #endregion Declarations



        #region Traitement standard


        public TransposeRSF2017to2016()
        {
            InitializeComponent();
        }


        protected override void Dispose( bool disposing )
        {
            if ( disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Code généré par le Concepteur Windows Form


        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TransposeRSF2017to2016));
            this.label5 = new System.Windows.Forms.Label();
            this.btnEraseRSF = new System.Windows.Forms.Button();
            this.btnRSF = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.btnLancer = new System.Windows.Forms.Button();
            this.tbFicRsf = new System.Windows.Forms.TextBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fichierToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.quitterMnu = new System.Windows.Forms.ToolStripMenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.tbFicRsfRes = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.rtbResultTraitement = new System.Windows.Forms.RichTextBox();
            this.cbIni = new System.Windows.Forms.CheckBox();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(11, 100);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(360, 16);
            this.label5.TabIndex = 45;
            this.label5.Text = "Le traitement peut-être long sur les gros fichiers.";
            // 
            // btnEraseRSF
            // 
            this.btnEraseRSF.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnEraseRSF.Image = ((System.Drawing.Image)(resources.GetObject("btnEraseRSF.Image")));
            this.btnEraseRSF.Location = new System.Drawing.Point(811, 59);
            this.btnEraseRSF.Name = "btnEraseRSF";
            this.btnEraseRSF.Size = new System.Drawing.Size(26, 26);
            this.btnEraseRSF.TabIndex = 44;
            this.btnEraseRSF.Click += new System.EventHandler(this.btnEraseRSF_Click);
            // 
            // btnRSF
            // 
            this.btnRSF.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRSF.Image = ((System.Drawing.Image)(resources.GetObject("btnRSF.Image")));
            this.btnRSF.Location = new System.Drawing.Point(779, 59);
            this.btnRSF.Name = "btnRSF";
            this.btnRSF.Size = new System.Drawing.Size(26, 26);
            this.btnRSF.TabIndex = 43;
            this.btnRSF.Click += new System.EventHandler(this.btnRSF_Click);
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(9, 41);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(703, 16);
            this.label2.TabIndex = 42;
            this.label2.Text = "Emplacement du fichier RSF-ACE 2017 à transposer en RSF-ACE 2016";
            // 
            // btnLancer
            // 
            this.btnLancer.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLancer.Location = new System.Drawing.Point(524, 96);
            this.btnLancer.Name = "btnLancer";
            this.btnLancer.Size = new System.Drawing.Size(246, 24);
            this.btnLancer.TabIndex = 41;
            this.btnLancer.Text = "Transposer";
            this.btnLancer.Click += new System.EventHandler(this.btnLancer_Click);
            // 
            // tbFicRsf
            // 
            this.tbFicRsf.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbFicRsf.Location = new System.Drawing.Point(11, 61);
            this.tbFicRsf.Name = "tbFicRsf";
            this.tbFicRsf.ReadOnly = true;
            this.tbFicRsf.Size = new System.Drawing.Size(758, 22);
            this.tbFicRsf.TabIndex = 40;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fichierToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(848, 25);
            this.menuStrip1.TabIndex = 46;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fichierToolStripMenuItem
            // 
            this.fichierToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.quitterMnu});
            this.fichierToolStripMenuItem.Name = "fichierToolStripMenuItem";
            this.fichierToolStripMenuItem.Size = new System.Drawing.Size(57, 21);
            this.fichierToolStripMenuItem.Text = "Fichier";
            // 
            // quitterMnu
            // 
            this.quitterMnu.Name = "quitterMnu";
            this.quitterMnu.Size = new System.Drawing.Size(116, 22);
            this.quitterMnu.Text = "Quitter";
            this.quitterMnu.Click += new System.EventHandler(this.quitterMnu_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(10, 135);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(118, 16);
            this.label1.TabIndex = 47;
            this.label1.Text = "Fichier résultat";
            // 
            // tbFicRsfRes
            // 
            this.tbFicRsfRes.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbFicRsfRes.Location = new System.Drawing.Point(103, 134);
            this.tbFicRsfRes.Name = "tbFicRsfRes";
            this.tbFicRsfRes.ReadOnly = true;
            this.tbFicRsfRes.Size = new System.Drawing.Size(736, 22);
            this.tbFicRsfRes.TabIndex = 48;
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(10, 176);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(164, 16);
            this.label3.TabIndex = 49;
            this.label3.Text = "Résultat du traitement";
            // 
            // rtbResultTraitement
            // 
            this.rtbResultTraitement.Location = new System.Drawing.Point(11, 205);
            this.rtbResultTraitement.Name = "rtbResultTraitement";
            this.rtbResultTraitement.Size = new System.Drawing.Size(829, 130);
            this.rtbResultTraitement.TabIndex = 50;
            this.rtbResultTraitement.Text = "";
            // 
            // cbIni
            // 
            this.cbIni.AutoSize = true;
            this.cbIni.Location = new System.Drawing.Point(779, 41);
            this.cbIni.Name = "cbIni";
            this.cbIni.Size = new System.Drawing.Size(15, 14);
            this.cbIni.TabIndex = 51;
            this.cbIni.UseVisualStyleBackColor = true;
            this.cbIni.CheckedChanged += new System.EventHandler(this.cbIni_CheckedChanged);
            // 
            // TransposeRSF2017to2016
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(848, 355);
            this.Controls.Add(this.cbIni);
            this.Controls.Add(this.rtbResultTraitement);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tbFicRsfRes);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.btnEraseRSF);
            this.Controls.Add(this.btnRSF);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnLancer);
            this.Controls.Add(this.tbFicRsf);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "TransposeRSF2017to2016";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Génération des RSF-ACE au format 2017 en RSF-ACE au format 2016";
            this.Load += new System.EventHandler(this.Verif_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion Code généré par le Concepteur Windows Form

        /// <summary>
        /// Point d'entrée principal de l'application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new TransposeRSF2017to2016());
        }


        #endregion Traitement standard


        #region Traitements locaux

        private void btnLancer_Click( object sender, EventArgs e )
        {
            // A path is required and must name an existing file; either failure stops here, so
            // Moteur.Lancer never receives an empty or missing path.
            if ( tbFicRsf.Text == string.Empty ) {
                MessageBox.Show( "Le fichier RSF-ACE n'est pas renseigné, veuillez l'indiquer." );
                return;
            }
            else {
                if (! System.IO.File.Exists(tbFicRsf.Text)) {
                    MessageBox.Show( "Le fichier RSF-ACE renseigné n'existe pas, veuillez le modifier." );
                    return;
                }
            }

            // Must come before Lancer, which reads only the static Moteur.FichierRsf and not the
            // text box.
            RenseigneMoteur();

            // Lancer shows its own error message and returns false on failure, so the completion
            // message appears only on success.
            if ( Moteur.Lancer(rtbResultTraitement) ) {
                MessageBox.Show( "Traitement terminé" );
            }
        }

        /// <summary>
        /// Renseigne les propriétés du Moteur de vérification
        /// </summary>
        public void RenseigneMoteur()
        {
            Moteur.FichierRsf = tbFicRsf.Text;
        }

        private void btnRSF_Click( object sender, EventArgs e )
        {
            IniFile ini = new IniFile(FichiersAppli.CheminFicIniAppli);

            System.Windows.Forms.OpenFileDialog openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            try {
                openFileDialog1.Title = "Sélection du fichier de RSF-ACE";
                openFileDialog1.Filter = "All files (*.*)|*.*";

                // Cancelling leaves tbFicRsf with its previous path, which is then saved again and
                // used for the result name.
                if ( openFileDialog1.ShowDialog() == DialogResult.OK ) {
                    tbFicRsf.Text = openFileDialog1.FileName;
                }

                // An empty path is never written, so a previously saved path survives when the box
                // is empty after the dialog.
                if ( tbFicRsf.Text != string.Empty ) {
                    ini.Ecrit( Cst.Param.Section.Param, Cst.Param.Element.FichierRsf, tbFicRsf.Text );
                }
                // Matches the name Moteur.Lancer builds for its output file.
                tbFicRsfRes.Text = tbFicRsf.Text + ".fmt2016.txt";
            }
            catch {
                MessageBox.Show( "Problème dans la recherche du fichier d'entrée, veuillez réessayer", "AVERTISSEMENT", MessageBoxButtons.OK, MessageBoxIcon.Warning );
            }
        }

        private void btnEraseRSF_Click( object sender, EventArgs e )
        {
            tbFicRsf.Text = string.Empty;
        }

        private void Verif_Load( object sender, EventArgs e )
        {
            // Gives the two icon-only buttons, which carry no text, a hint on hover.
            ToolTip toolTip = new ToolTip();
            toolTip.SetToolTip( btnRSF, "Rechercher" );
            toolTip.SetToolTip( btnEraseRSF, "Effacer" );
        }



        private void quitterMnu_Click( object sender, EventArgs e )
        {
            this.Close();
        }

        private void cbIni_CheckedChanged( object sender, EventArgs e )
        {
            // Only ticking the box reloads; unticking leaves both boxes as they are. A missing key
            // reads as an empty string, so the result box then shows just ".fmt2016.txt".
            if ( cbIni.Checked ) {
                IniFile ini = new IniFile(FichiersAppli.CheminFicIniAppli);
                tbFicRsf.Text = ini.Lit( Cst.Param.Section.Param, Cst.Param.Element.FichierRsf );
                tbFicRsfRes.Text = tbFicRsf.Text + ".fmt2016.txt";
            }
        }


        #endregion Traitements locaux

    }
}
