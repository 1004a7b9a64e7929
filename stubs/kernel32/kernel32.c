/*
 * Remplaçant, hors Windows, des deux fonctions de kernel32 que déclare IniFile.cs :
 * WritePrivateProfileString et GetPrivateProfileString, qui travaillent sur un vrai fichier .ini.
 * Le projet le compile avec gcc en libkernel32.so, placé à côté de l'exe, où Mono le cherche.
 * Les chaînes arrivent en UTF-8 ; le chemin est un chemin Windows (l'antislash sépare les répertoires).
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

/* Chemin Windows vers chemin Unix */
static char *CheminUnix( const char *chemin )
{
    char *resultat = strdup( chemin ), *p;
    for ( p = resultat; *p; p++ ) {
        if ( *p == '\\' ) *p = '/';
    }
    return resultat;
}

/* Contenu du fichier, chaîne vide s'il n'existe pas */
static char *LitFichier( const char *chemin )
{
    char *cheminUnix = CheminUnix( chemin ), *texte;
    FILE *f = fopen( cheminUnix, "rb" );
    long taille = 0;
    free( cheminUnix );
    if ( f ) {
        fseek( f, 0, SEEK_END );
        taille = ftell( f );
        rewind( f );
    }
    texte = malloc( taille + 1 );
    taille = f ? (long)fread( texte, 1, taille, f ) : 0;
    texte[taille] = '\0';
    if ( f ) fclose( f );
    return texte;
}

/* Vrai si le texte de debut à fin, sans ses blancs, vaut nom (sans tenir compte de la casse) */
static int Egal( const char *debut, const char *fin, const char *nom )
{
    while ( debut < fin && ( *debut == ' ' || *debut == '\t' ) ) debut++;
    while ( fin > debut && strchr( " \t\r\n", fin[-1] ) ) fin--;
    return (size_t)( fin - debut ) == strlen( nom ) && strncasecmp( debut, nom, fin - debut ) == 0;
}

/*
 * Cherche la clé dans la section : renvoie le début de sa valeur (et sa fin dans *fin), ou NULL.
 * *insertion reçoit l'endroit où ajouter la clé (après la dernière ligne non vide de la section),
 * ou NULL si la section n'existe pas.
 */
static char *Cherche( char *texte, const char *section, const char *cle, char **fin, char **insertion )
{
    char *ligne = texte, *finLigne, *p, *egal;
    int dansSection = 0;
    *insertion = NULL;
    for ( ; *ligne; ligne = finLigne ) {
        finLigne = strchr( ligne, '\n' );
        finLigne = finLigne ? finLigne + 1 : ligne + strlen( ligne );
        for ( p = ligne; p < finLigne && ( *p == ' ' || *p == '\t' ); p++ ) ;
        if ( *p == '[' ) {
            egal = memchr( p, ']', finLigne - p );
            dansSection = egal && Egal( p + 1, egal, section );
            if ( dansSection ) *insertion = finLigne;
        }
        else if ( dansSection && !Egal( p, finLigne, "" ) ) {
            *insertion = finLigne;
            egal = memchr( p, '=', finLigne - p );
            if ( egal && Egal( p, egal, cle ) ) {
                for ( p = egal + 1; *p == ' ' || *p == '\t'; p++ ) ;
                for ( *fin = finLigne; *fin > p && strchr( " \t\r\n", (*fin)[-1] ); (*fin)-- ) ;
                return p;
            }
        }
    }
    return NULL;
}

long WritePrivateProfileString( const char *section, const char *key, const char *val, const char *filePath )
{
    char *texte = LitFichier( filePath ), *fin, *insertion, *cheminUnix;
    char *valeur = Cherche( texte, section, key, &fin, &insertion );
    int ajout = valeur == NULL;
    FILE *f;
    if ( ajout ) {
        /* Clé absente : ajoutée à sa section, ou avec une nouvelle section en fin de fichier */
        valeur = fin = insertion ? insertion : texte + strlen( texte );
    }
    cheminUnix = CheminUnix( filePath );
    f = fopen( cheminUnix, "wb" );
    free( cheminUnix );
    if ( !f ) {
        free( texte );
        return 0;
    }
    fwrite( texte, 1, valeur - texte, f );
    if ( ajout ) {
        if ( valeur > texte && valeur[-1] != '\n' ) fputs( "\r\n", f );
        if ( !insertion ) fprintf( f, "[%s]\r\n", section );
        fprintf( f, "%s=%s\r\n", key, val );
    }
    else {
        fputs( val, f );
    }
    fputs( fin, f );
    fclose( f );
    free( texte );
    return 1;
}

int GetPrivateProfileString( const char *section, const char *key, const char *def, char *retVal, int size, const char *filePath )
{
    char *texte = LitFichier( filePath ), *fin, *insertion;
    const char *valeur = Cherche( texte, section, key, &fin, &insertion );
    size_t longueur = valeur ? (size_t)( fin - valeur ) : strlen( def );
    if ( !valeur ) valeur = def;
    if ( longueur > (size_t)size - 1 ) longueur = size - 1;
    memcpy( retVal, valeur, longueur );
    retVal[longueur] = '\0';
    free( texte );
    return (int)longueur;
}
