/*
 * Rebuilds the object graph described by a compiled BAML stream. It streams every node from a
 * Baml2006Reader into a XamlObjectWriter that shares the reader's schema context.
 */
using System.IO;
using System.Windows.Baml2006;
using System.Xaml;

namespace Dorvidex.WorldOfGoo.Cheat
{
    public static class BamlReader
    {
        public static object Load(Stream stream)
        {
            using (var reader = new Baml2006Reader(stream))
                using (var writer = new XamlObjectWriter(reader.SchemaContext))
                {
                    while (reader.Read()) writer.WriteNode(reader);
                    // Holds the root object once the reader has run out of nodes.
                    return writer.Result;
                }
        }
    }
}
