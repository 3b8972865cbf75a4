/*
 * Maps a sequence of contracts to Result values lazily and labels each failure with the item's
 * type names and its zero-based position.
 */
using System.Runtime.CompilerServices;
using CSharpFunctionalExtensions;

namespace SyncClientUpdater.Util;

public static class MappingUtils
{
    public static IEnumerable<Result<TModel>> Map<TModel, TContract>(this IEnumerable<TContract> contracts,
        Func<TContract, Result<TModel>> mapper)
    {
        // The mapper runs only as the caller enumerates, one item at a time, so nothing is mapped
        // until the result is iterated.
        foreach (var (item, idx) in contracts.Select((item, idx) => (item, idx)))
        {
            // MapError rewrites only failures, and successes pass through unchanged. For example,
            // if the third item fails with "bad", the message becomes "Failed to map TContract to
            // TModel at index 2 with error(s):" followed by a newline and "bad".
            yield return mapper(item).MapError(error => FormatMappingError<TModel, TContract>(idx, error));
        }
    }


    private static string FormatMappingError<TModel, TContract>(int idx, string error)
    {
        return
            $"Failed to map {typeof(TContract).Name} to {typeof(TModel).Name} at index {idx} with error(s):{Environment.NewLine}{error}";
    }
}
