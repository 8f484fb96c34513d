/*
 * Holds the four colours that the controls paint with, taken from palette enum members whose
 * values are 0xRRGGBB numbers: each member is cast to int and turned into a Color by ToColor.
 * Controls read a scheme through MaterialSkinManager.ColorScheme, and assigning a new scheme there
 * repaints every managed form.
 */
using System.Drawing;

namespace MaterialSkin
{
    public class ColorScheme
    {
        /// <summary>
        /// These are readonly, so a scheme never changes once built; to recolour, build a new one
        /// and assign it to the manager.
        /// </summary>
        public readonly Color PrimaryColor, DarkPrimaryColor, AccentColor, TextColor;

        // lightPrimary is part of the scheme the callers name; no control draws in it.
        public ColorScheme(Primary primary, Primary darkPrimary, Primary lightPrimary, Accent accent, TextShade textShade)
        {
            PrimaryColor = ((int)primary).ToColor();
            DarkPrimaryColor = ((int)darkPrimary).ToColor();
            AccentColor = ((int)accent).ToColor();
            TextColor = ((int)textShade).ToColor();
        }
    }

    // The material palette, as 0xRRGGBB.
    public enum Primary
    {
        BlueGrey500 = 0x607D8B,
        BlueGrey800 = 0x37474F,
        BlueGrey900 = 0x263238,
        Indigo100 = 0xC5CAE9,
        Indigo500 = 0x3F51B5,
        Indigo700 = 0x303F9F,
        Green200 = 0xA5D6A7,
        Green600 = 0x43A047,
        Green700 = 0x388E3C,
        Red600 = 0xE53935,
        Red900 = 0xB71C1C
    }

    public enum Accent
    {
        LightBlue200 = 0x40C4FF,
        Pink200 = 0xFF4081,
        Red100 = 0xFF8A80,
        LightGreen700 = 0x64DD17
    }

    public enum TextShade
    {
        /// <summary>
        /// WHITE is the only shade, so every scheme draws its text in white.
        /// </summary>
        WHITE = 0xFFFFFF
    }
}
