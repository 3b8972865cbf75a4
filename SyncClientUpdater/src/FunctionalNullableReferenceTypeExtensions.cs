/*
 * Turns a nullable reference into a Maybe: None for null, otherwise a Maybe holding the value.
 */
using CSharpFunctionalExtensions;

namespace SyncClientUpdater;

internal static class FunctionalNullableReferenceTypeExtensions
{
    public static Maybe<T> AsMaybe<T>(T? value) where T : class
    {
        return value == null ? Maybe<T>.None : Maybe.From(value);
    }
}
