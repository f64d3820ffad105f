/*
 * Defines integer codes for ten symbols and turns a code back into its constant's name.
 */
namespace Assets.Main.src.game.engines.books
{
    public static class BooksSymbols
    {
        /// <summary>
        /// The feature windows draw only codes 1 to 9; Kniha (10) is handled only by the reel item
        /// script.
        /// </summary>
        public const int Acko = 1;
        public const int Kacko = 2;
        public const int Qcko = 3;
        public const int Jecko = 4;
        public const int Desina = 5;
        public const int Vtak = 6;
        public const int Scarabeus = 7;
        public const int Typek = 8;
        public const int Sfinga = 9;
        public const int Kniha = 10;

        public static string GetSymbolString(int symbol)
        {
            switch (symbol)
            {
                case BooksSymbols.Acko: return "Acko";
                case BooksSymbols.Kacko: return "Kacko";
                case BooksSymbols.Qcko: return "Qcko";
                case BooksSymbols.Jecko: return "Jecko";
                case BooksSymbols.Desina: return "Desina";
                case BooksSymbols.Vtak: return "Vtak";
                case BooksSymbols.Scarabeus: return "Scarabeus";
                case BooksSymbols.Typek: return "Typek";
                case BooksSymbols.Sfinga: return "Sfinga";
                case BooksSymbols.Kniha: return "Kniha";
            }
            // Any code outside 1 to 10, such as 0, yields "invalid symbol" instead of throwing.
            return "invalid symbol";
        }
    }
}     
