// Stand-in for the maker's CommonTools library: Marshal2.GetActiveObject and ModelStatesTools.GetModelStates, working on
// the Inventor stand-in. Not the real library.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace CommonTools
{
    public static class Marshal2
    {
        /// <summary>Die laufende Instanz zur ProgId: die statische Eigenschaft Running des Typs mit diesem [ProgId].</summary>
        public static object GetActiveObject(string progId)
        {
            var type = typeof(Marshal2).Assembly.GetTypes().FirstOrDefault(t => t.GetCustomAttribute<ProgIdAttribute>()?.Value == progId)
                ?? throw new COMException("Keine laufende Instanz: " + progId, unchecked((int)0x800401E3));
            return type.GetProperty("Running", BindingFlags.Public | BindingFlags.Static).GetValue(null);
        }
    }

    public static class ModelStatesTools
    {
        /// <summary>Die Modellzustände eines Bauteils oder einer Baugruppe; für andere Dokumente keine.</summary>
        public static IEnumerable<Inventor.ModelState> GetModelStates(Inventor.Document doc) =>
            (doc as Inventor.PartDocument)?.ComponentDefinition.ModelStates
            ?? (doc as Inventor._AssemblyDocument)?.ComponentDefinition.ModelStates
            ?? Enumerable.Empty<Inventor.ModelState>();
    }
}
