/*
 * Indexer, compiled under the name language, returning stringFormat.get_language for a code.
 */
using UnityEngine;

public class StringAdapterMain : GarlicStringAdapterInterface
{
    [System.Runtime.CompilerServices.IndexerName("language")]
    public string this[string code]
    {
        get
        {
            return stringFormat.get_language(code);
        }
    }
}
