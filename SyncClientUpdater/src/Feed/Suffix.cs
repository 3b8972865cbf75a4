/*
 * Wraps a string as a channel suffix value that trims its input and records whether it was built
 * through a factory. From, both TryFrom overloads, Parse, TryParse, the explicit cast and the JSON
 * and type converters all trim input through NormalizeInput and then call Validate, which rejects
 * only null. The private constructor is the single place that marks an instance initialized. A
 * default or parameterless instance is uninitialized: reading Value on it throws, while ToString
 * and the debug view report it instead. None holds the empty string.
 */
using System;
using System.Diagnostics;

namespace SyncClientUpdater.Feed;

[global::Vogen.Instance("None", "", "")]
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
[global::System.CodeDom.Compiler.GeneratedCode("Vogen", "6.0.0.0")]
[global::System.Text.Json.Serialization.JsonConverter(typeof(global::SyncClientUpdater.Feed.Suffix.SuffixSystemTextJsonConverter))]
[global::System.ComponentModel.TypeConverter(typeof(global::SyncClientUpdater.Feed.Suffix.SuffixTypeConverter))]
[global::System.Diagnostics.DebuggerTypeProxy(typeof(global::SyncClientUpdater.Feed.Suffix.SuffixDebugView))]
[global::System.Diagnostics.DebuggerDisplay("Underlying type: System.String, Value = { _value }")]
internal struct Suffix : global::System.IEquatable<global::SyncClientUpdater.Feed.Suffix>, global::System.IEquatable<string>, global::System.IComparable<global::SyncClientUpdater.Feed.Suffix>, global::System.IComparable, global::System.IParsable<global::SyncClientUpdater.Feed.Suffix>
{
    /// <summary>
    /// Every read checks initialization, so Value on default(Suffix) throws
    /// ValueObjectValidationException instead of returning null.
    /// </summary>
    public readonly string Value
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        [global::System.Diagnostics.DebuggerStepThrough]
        get
        {
            EnsureInitialized();
            return _value;
        }
    }

    private const string NONE_SUFFIX = "";

    /// <summary>
    /// This is false only for default(Suffix) and the parameterless constructor; the private
    /// constructor sets it to true.
    /// </summary>
    private readonly bool _isInitialized;
    private readonly string _value;

    [global::System.Diagnostics.DebuggerStepThrough]
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    public Suffix()
    {
        _isInitialized = false;
        _value = default;
    }

    /// <summary>
    /// Built directly with the private constructor, which skips normalization. Its Value is the
    /// empty string, which is also what From gives for null, empty or whitespace input.
    /// </summary>
    public static readonly global::SyncClientUpdater.Feed.Suffix None = new global::SyncClientUpdater.Feed.Suffix(NONE_SUFFIX);

    [global::System.Diagnostics.DebuggerStepThrough]
    private Suffix(string value)
    {
        _value = value;
        _isInitialized = true;
    }

    /// <summary>
    /// Only null is rejected here; the empty string and every other string pass.
    /// </summary>
    private static global::Vogen.Validation Validate(string value)
    {
        if (value is null)
        {
            return global::Vogen.Validation.Invalid("Suffix cannot be null.");
        }

        return global::Vogen.Validation.Ok;
    }

    /// <summary>
    /// Trims surrounding whitespace and maps null to the empty string, so "  beta\n" becomes
    /// "beta".
    /// </summary>
    private static string NormalizeInput(string? input) => input?.Trim() ?? string.Empty;

    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public static global::SyncClientUpdater.Feed.Suffix From(string value)
    {
        // Normalization runs before validation, so From(null) returns an empty, initialized Suffix
        // rather than throwing: null becomes "", and "" passes Validate.
        value = NormalizeInput(value);
        var validation = Validate(value);
        if (validation != global::Vogen.Validation.Ok)
        {
            global::SyncClientUpdater.Feed.Suffix.ThrowHelper.ThrowWhenValidationFails(validation);
        }

        return new global::SyncClientUpdater.Feed.Suffix(value);
    }

    public static bool TryFrom([global::System.Diagnostics.CodeAnalysis.NotNullWhen(true)] string? value, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out global::SyncClientUpdater.Feed.Suffix vo)
    {
        // Unlike From, this refuses null before normalizing, so TryFrom(null, out _) returns false
        // while From(null) succeeds.
        if (value is null)
        {
            vo = default;
            return false;
        }

        value = NormalizeInput(value);
        if (Validate(value) != global::Vogen.Validation.Ok)
        {
            vo = default;
            return false;
        }

        vo = new global::SyncClientUpdater.Feed.Suffix(value);
        return true;
    }

    /// <summary>
    /// Follows the same rules as the out-parameter overload, but returns a failure as a Validation
    /// carrying a message instead of returning false.
    /// </summary>
    public static global::Vogen.ValueObjectOrError<global::SyncClientUpdater.Feed.Suffix> TryFrom(string value)
    {
        if (value is null)
        {
            return new global::Vogen.ValueObjectOrError<global::SyncClientUpdater.Feed.Suffix>(global::Vogen.Validation.Invalid("The value provided was null"));
        }

        value = NormalizeInput(value);
        var validation = Validate(value);
        if (validation != global::Vogen.Validation.Ok)
        {
            return new global::Vogen.ValueObjectOrError<global::SyncClientUpdater.Feed.Suffix>(validation);
        }

        return new global::Vogen.ValueObjectOrError<global::SyncClientUpdater.Feed.Suffix>(new Suffix(value));
    }

    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public readonly bool IsInitialized() => _isInitialized;

    public static explicit operator global::SyncClientUpdater.Feed.Suffix (string value) => From(value);

    /// <summary>
    /// Reads Value, so casting an uninitialized Suffix to string throws.
    /// </summary>
    public static explicit operator string (global::SyncClientUpdater.Feed.Suffix value) => value.Value;

    /// <summary>
    /// Shared by the JSON and type converters. Empty or whitespace input returns the None instance
    /// itself, and anything else is validated and wrapped as From would.
    /// </summary>
    private static global::SyncClientUpdater.Feed.Suffix __Deserialize(string value)
    {
        value = NormalizeInput(value);
        if (value == global::SyncClientUpdater.Feed.Suffix.None.Value)
        {
            return global::SyncClientUpdater.Feed.Suffix.None;
        }

        var validation = Validate(value);
        if (validation != global::Vogen.Validation.Ok)
        {
            global::SyncClientUpdater.Feed.Suffix.ThrowHelper.ThrowWhenValidationFails(validation);
        }

        return new global::SyncClientUpdater.Feed.Suffix(value);
    }

    /// <summary>
    /// Both sides must be initialized, so two default Suffix values are not equal even to each
    /// other. Initialized values compare by ordinal string equality.
    /// </summary>
    public readonly bool Equals(global::SyncClientUpdater.Feed.Suffix other) => IsInitialized() && other.IsInitialized() && global::System.Collections.Generic.EqualityComparer<string>.Default.Equals(Value, other.Value);
    public bool Equals(global::SyncClientUpdater.Feed.Suffix other, global::System.Collections.Generic.IEqualityComparer<global::SyncClientUpdater.Feed.Suffix> comparer) => comparer.Equals(this, other);
    /// <summary>
    /// Goes through Value, so comparing an uninitialized Suffix with a string throws rather than
    /// returning false; the same holds for the string == and != operators below.
    /// </summary>
    public readonly bool Equals(string? primitive) => Value.Equals(primitive);
    public readonly bool Equals(string? primitive, global::System.StringComparer comparer) => comparer.Equals(Value, primitive);

    public override readonly bool Equals(object? obj) => obj is global::SyncClientUpdater.Feed.Suffix vo && Equals(vo);

    public static bool operator ==(global::SyncClientUpdater.Feed.Suffix left, global::SyncClientUpdater.Feed.Suffix right) => left.Equals(right);
    public static bool operator !=(global::SyncClientUpdater.Feed.Suffix left, global::SyncClientUpdater.Feed.Suffix right) => !(left == right);
    public static bool operator ==(global::SyncClientUpdater.Feed.Suffix left, string right) => left.Value.Equals(right);
    public static bool operator ==(string left, global::SyncClientUpdater.Feed.Suffix right) => right.Value.Equals(left);
    public static bool operator !=(string left, global::SyncClientUpdater.Feed.Suffix right) => !(left == right);
    public static bool operator !=(global::SyncClientUpdater.Feed.Suffix left, string right) => !(left == right);

    /// <summary>
    /// Uses string.CompareTo, which compares by the current culture, and throws through Value if
    /// either side is uninitialized.
    /// </summary>
    public int CompareTo(global::SyncClientUpdater.Feed.Suffix other) => Value.CompareTo(other.Value);
    /// <summary>
    /// A null argument makes this instance sort after it, another Suffix is compared by value, and
    /// any other type throws ArgumentException.
    /// </summary>
    public int CompareTo(object? other)
    {
        if (other is null)
        {
            // you are always greater than null
            return 1;
        }

        if (other is global::SyncClientUpdater.Feed.Suffix globalSyncClientUpdaterFeedSuffixOtherTyped)
        {
            return CompareTo(globalSyncClientUpdaterFeedSuffixOtherTyped);
        }

        global::SyncClientUpdater.Feed.Suffix.ThrowHelper.ThrowArgumentException("Cannot compare to object as it is not of type Suffix", nameof(other));
        return 0; // not reachable
    }

    /// <summary>
    /// The format provider is ignored. This behaves like the bool TryFrom, so null gives false and
    /// whitespace gives an empty suffix.
    /// </summary>
    public static bool TryParse([global::System.Diagnostics.CodeAnalysis.NotNullWhen(true)] string? s, global::System.IFormatProvider? provider, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out global::SyncClientUpdater.Feed.Suffix result)
    {
        if (s is null)
        {
            result = default;
            return false;
        }

        s = NormalizeInput(s);
        if (Validate(s) != global::Vogen.Validation.Ok)
        {
            result = default;
            return false;
        }

        result = new global::SyncClientUpdater.Feed.Suffix(s);
        return true;
    }

    /// <summary>
    /// Delegates to From, so Parse(null, null) returns an empty suffix rather than throwing.
    /// </summary>
    public static global::SyncClientUpdater.Feed.Suffix Parse(string? s, global::System.IFormatProvider? provider)
    {
        return From(s);
    }

    /// <summary>
    /// Reads Value, so hashing an uninitialized Suffix throws. Equal values hash alike because both
    /// Equals and this use the default string comparer.
    /// </summary>
    public override readonly int GetHashCode() => global::System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(Value);

    /// <summary>
    /// Unlike Value, this does not throw on an uninitialized instance; it returns a marker text
    /// instead.
    /// </summary>
    public override string ToString() => IsInitialized()
            ? Value.ToString() ?? ""
            : "[UNINITIALIZED]";

    public string ToString(IFormatProvider? provider) => IsInitialized()
            ? Value.ToString(provider) ?? ""
            : "[UNINITIALIZED]";

    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    private readonly void EnsureInitialized()
    {
        if (!IsInitialized())
        {
            global::SyncClientUpdater.Feed.Suffix.ThrowHelper.ThrowWhenNotInitialized();
        }
    }

    public class SuffixSystemTextJsonConverter : global::System.Text.Json.Serialization.JsonConverter<global::SyncClientUpdater.Feed.Suffix>
    {
        /// <summary>
        /// A null from GetString is normalized to the empty string, so it reads as None. Property
        /// names go through the same path.
        /// </summary>
        public override global::SyncClientUpdater.Feed.Suffix Read(ref global::System.Text.Json.Utf8JsonReader reader, global::System.Type typeToConvert, global::System.Text.Json.JsonSerializerOptions options)
            => global::SyncClientUpdater.Feed.Suffix.__Deserialize(reader.GetString()!);

        /// <summary>
        /// Writes Value, so serializing an uninitialized Suffix throws.
        /// </summary>
        public override void Write(global::System.Text.Json.Utf8JsonWriter writer, global::SyncClientUpdater.Feed.Suffix value, global::System.Text.Json.JsonSerializerOptions options)
            => writer.WriteStringValue(value.Value);

        public override global::SyncClientUpdater.Feed.Suffix ReadAsPropertyName(ref global::System.Text.Json.Utf8JsonReader reader, global::System.Type typeToConvert, global::System.Text.Json.JsonSerializerOptions options)
            => global::SyncClientUpdater.Feed.Suffix.__Deserialize(reader.GetString()!);

        public override void WriteAsPropertyName(global::System.Text.Json.Utf8JsonWriter writer, global::SyncClientUpdater.Feed.Suffix value, global::System.Text.Json.JsonSerializerOptions options)
            => writer.WritePropertyName(value.Value);
    }

    /// <summary>
    /// Lets TypeDescriptor-based conversion turn a string into a Suffix by the same path as JSON,
    /// and turn a Suffix back into its Value.
    /// </summary>
    private class SuffixTypeConverter : global::System.ComponentModel.TypeConverter
    {
        public override bool CanConvertFrom(global::System.ComponentModel.ITypeDescriptorContext? context, global::System.Type sourceType)
            => sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);

        public override object? ConvertFrom(global::System.ComponentModel.ITypeDescriptorContext? context, global::System.Globalization.CultureInfo? culture, object value)
        {
            if (value is string stringValue)
            {
                return global::SyncClientUpdater.Feed.Suffix.__Deserialize(stringValue);
            }

            return base.ConvertFrom(context, culture, value);
        }

        public override bool CanConvertTo(global::System.ComponentModel.ITypeDescriptorContext? context, global::System.Type? sourceType)
            => sourceType == typeof(string) || base.CanConvertTo(context, sourceType);

        public override object? ConvertTo(global::System.ComponentModel.ITypeDescriptorContext? context, global::System.Globalization.CultureInfo? culture, object? value, global::System.Type destinationType)
        {
            if (value is global::SyncClientUpdater.Feed.Suffix suffixValue && destinationType == typeof(string))
            {
                return suffixValue.Value;
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    /// <summary>
    /// The debugger shows this in place of the struct. It reads _value only after checking
    /// initialization, so inspecting an uninitialized instance does not throw.
    /// </summary>
    internal sealed class SuffixDebugView
    {
        private readonly global::SyncClientUpdater.Feed.Suffix _t;
        private SuffixDebugView(global::SyncClientUpdater.Feed.Suffix t) => _t = t;
        public bool IsInitialized => _t.IsInitialized();
        public string UnderlyingType => "System.String";
        public string Value => !_t.IsInitialized() ? "[not initialized]" : _t._value.ToString();
        public string Conversions => "Default";
    }

    private static class ThrowHelper
    {
        [global::System.Diagnostics.CodeAnalysis.DoesNotReturn]
        internal static void ThrowInvalidOperationException(string message) => throw new global::System.InvalidOperationException(message);

        [global::System.Diagnostics.CodeAnalysis.DoesNotReturn]
        internal static void ThrowArgumentException(string message, string arg) => throw new global::System.ArgumentException(message, arg);

        [global::System.Diagnostics.CodeAnalysis.DoesNotReturn]
        internal static void ThrowWhenCreatedWithNull() => throw new global::Vogen.ValueObjectValidationException("Cannot create a value object with null.");

        [global::System.Diagnostics.CodeAnalysis.DoesNotReturn]
        internal static void ThrowWhenNotInitialized() => throw new global::Vogen.ValueObjectValidationException("Use of uninitialized Value Object.");

        [global::System.Diagnostics.CodeAnalysis.DoesNotReturn]
        internal static void ThrowWhenNotInitialized(global::System.Diagnostics.StackTrace stackTrace) => throw new global::Vogen.ValueObjectValidationException("Use of uninitialized Value Object at: " + stackTrace);

        /// <summary>
        /// Builds the exception from the validation message and copies any Data entries onto the
        /// exception's Data so that callers can read them.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.DoesNotReturn]
        internal static void ThrowWhenValidationFails(global::Vogen.Validation validation)
        {
            var ex = new global::Vogen.ValueObjectValidationException(validation.ErrorMessage);
            if (validation.Data is not null)
            {
                foreach (var kv in validation.Data)
                {
                    ex.Data[kv.Key] = kv.Value;
                }
            }
            throw ex;
        }
    }
}
