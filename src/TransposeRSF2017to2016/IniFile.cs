using System.Runtime.InteropServices;
using System.Text;

namespace Quatevia.Pmsi.Ini
{
    /// <summary>
    /// Wraps the kernel32 profile functions for one ini file path.
    /// </summary>
    public class IniFile
    {
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString( string section, string key, string val, string filePath );

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString( string section, string key, string def, StringBuilder retVal, int size, string filePath );


        /// <summary>
        /// This field is static, so every IniFile shares the path given to the most recent
        /// constructor.
        /// </summary>
        private static string _cheminFichierIni;
        public string cheminFichierIni
        {
            get { return _cheminFichierIni; }
            set { _cheminFichierIni = value; }
        }


        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="chemin">Chemin</param>
        public IniFile( string chemin )
        {
            cheminFichierIni = chemin;
        }

        /// <summary>
        /// Ecriture d'une clé dans le fichier ini
        /// </summary>
        /// <param name="Section">Section</param>
        /// <param name="Key">Clé</param>
        /// <param name="Value">Valeur</param>
        public void Ecrit( string Section, string Key, string Value )
        {
            // The file, section or key is created if absent. The return value is ignored, so a
            // failed write goes unnoticed.
            WritePrivateProfileString( Section, Key, Value, _cheminFichierIni );
        }

        /// <summary>
        /// Lecture d'une clé dans le fichier .ini
        /// </summary>
        /// <param name="Section">Section</param>
        /// <param name="Key">Clé</param>
        /// <returns>Valeur de la clé</returns>
        public string Lit( string Section, string Key )
        {
            StringBuilder s = new StringBuilder( 255 );
            // An empty string comes back when the section, key or file is missing. Longer values
            // are cut to 254 characters, because the 255-character buffer also holds the
            // terminating null.
            GetPrivateProfileString( Section, Key, "", s, 255, _cheminFichierIni );
            return s.ToString();
        }
    }
}
