/*
 * Defines integer codes 1 to 10 for eight regular symbols plus Wild and Scatter, and maps a code
 * to its name. LuckyValecItemScript picks sprites and effects by these same numbers, so changing a
 * value here changes what those cells show.
 */
using UnityEngine;

namespace Assets.Main.src.game.engines.lucky {
public static class LuckySymbols {

    public const int Symbol1 = 1;
    public const int Symbol2 = 2;
    public const int Symbol3 = 3;
    public const int Symbol4 = 4;
    public const int Symbol5 = 5;
    public const int Symbol6 = 6;
    public const int Symbol7 = 7;
    public const int Symbol8 = 8;
    public const int Wild = 9;
    public const int Scatter = 10;

    public static string GetSymbolString(int symbol) {
        switch (symbol) {
            case Symbol1: return "Symbol1";
            case Symbol2: return "Symbol2";
            case Symbol3: return "Symbol3";
            case Symbol4: return "Symbol4";
            case Symbol5: return "Symbol5";
            case Symbol6: return "Symbol6";
            case Symbol7: return "Symbol7";
            case Symbol8: return "Symbol8";
            case Wild: return "Wild";
            case Scatter: return "Scatter";
            // Any code outside 1 to 10, including 0 or a negative number, returns "invalid symbol"
            // rather than throwing.
            default: return "invalid symbol";
        }
    }
}
}
