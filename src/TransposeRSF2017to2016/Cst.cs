/*
 * Holds the program's constants in nested classes: the settings file name, the section and key
 * under which the chosen input path is saved, and a character position and a width that share the
 * same name across the Positions and Tailles classes.
 */
using System;

namespace VerifDMT
{
    public class Cst
    {
        public Cst()
        {
        }
        public class Param
        {
            /// <summary>
            /// Resolved against the start-up folder by FichiersAppli.CheminFicIniAppli.
            /// </summary>
            public const string FicIniAppli = "TransposeRSF2017to2016.ini";

            public Param()
            {
            }

            #region Sections

            public class Section
            {
                public const string Param = "Param";
                public Section() { }
            }

            #endregion Sections

            #region Elements

            public class Element
            {

                public const String FichierRsf = "FichierRsf";

                public Element()
                {
                }
            }
            #endregion Elements
        }

        public class Positions
        {
            public Positions()
            {
            }

            public class Rsf
            {
                public  const int disciplinePrestation = 56;
                public Rsf()
                {
                }
            }
        }

        public class Tailles
        {
            public const int disciplinePrestation = 3;

            public Tailles()
            {
            }
        }
    }
}
