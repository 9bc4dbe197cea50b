/**
 * Clase de textos en inglés
 **/
public class EnglishStrings : I18nStrings
{
}
