// Stand-in for the obfuscator's runtime that the program was built with: its string table, read
// as q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(N) and as Literals.Get(N) (one table under
// both names), and its start-up call hU4x3GePSuIEn9q1kR.Rul53eN1pQAkHhMgbS.a6cXR0bzCpcyd().
// The first commit does not hold the table and none of its strings is decoded or written here:
// the table holds NO strings, so every lookup gives "" and the jobs that rest on those strings
// do not work (the README lists them). Compiled into MaterialSkin.exe (see MaterialSkin.csproj).
namespace q3uifC6dT931xg0UY6
{
    internal static class KYJngMCOCJNSf8T7gH
    {
        private static readonly string[] table = new string[0];

        internal static string Ushn1vyok(int id)
        {
            return id >= 0 && id < table.Length ? table[id] : string.Empty;
        }
    }
}

namespace hU4x3GePSuIEn9q1kR
{
    internal static class Rul53eN1pQAkHhMgbS
    {
        // Nothing to start: the table above needs no setting up.
        internal static void a6cXR0bzCpcyd()
        {
        }
    }
}

namespace MaterialSkin
{
    internal static class Literals
    {
        internal static string Get(int id)
        {
            return q3uifC6dT931xg0UY6.KYJngMCOCJNSf8T7gH.Ushn1vyok(id);
        }
    }
}
