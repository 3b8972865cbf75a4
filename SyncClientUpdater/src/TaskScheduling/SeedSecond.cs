using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;
#pragma warning disable 1591
namespace SyncClientUpdater.TaskScheduling
{
    [ExcludeFromCodeCoverage]
    [GeneratedCode("Vogen", "6.0.0.0")]
    [JsonConverter(typeof(SeedSecondSystemTextJsonConverter))]
    [System.ComponentModel.TypeConverter(typeof(SeedSecondTypeConverter))]
    [DebuggerTypeProxy(typeof(SeedSecondDebugView))]
    [DebuggerDisplay("Underlying type: System.Int32, Value = { _value }")]
    struct SeedSecond :
        System.IEquatable<SeedSecond>,
        System.IEquatable<int>,
        System.IComparable<SeedSecond>,
        System.IComparable,
        System.IParsable<SeedSecond>,
        System.ISpanParsable<SeedSecond>,
        System.IUtf8SpanParsable<SeedSecond>,
        System.IFormattable,
        System.ISpanFormattable,
        System.IUtf8SpanFormattable
    {
        private const int MinValue = 1;
        private const int MaxValue = 59;
        private readonly bool _isInitialized;
        private readonly int _value;
        private static Vogen.Validation Validate(int value) => value < MinValue || value > MaxValue ? Vogen.Validation.Invalid($"{nameof(SeedSecond)} must be in the range " + MinValue + " to " + MaxValue + " (inclusive).") : Vogen.Validation.Ok;

        public static SeedSecond Generate() => (SeedSecond)Random.Shared.Next(MinValue, MaxValue + 1);
        public readonly int Value
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            [DebuggerStepThrough]
            get
            {
                this.EnsureInitialized();
                return _value;
            }
        }

        [DebuggerStepThrough]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public SeedSecond() => (_isInitialized, _value) = (false, default)
;

        [DebuggerStepThrough]
        private SeedSecond(int value)
        {
            _value = value;
            _isInitialized = true;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static SeedSecond From(int value)
        {
            if (Validate(value) is Vogen.Validation validationError && validationError != Vogen.Validation.Ok)
            {
                SeedSecond.ThrowHelper.ThrowWhenValidationFails(validationError);
            }

            return new SeedSecond(value);
        }
        public static bool TryFrom([System.Diagnostics.CodeAnalysis.NotNullWhen(true)] int value, [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out SeedSecond vo)
        {
            if (Validate(value) != Vogen.Validation.Ok)
            {
                vo = default;
                return false;
            }

            vo = new SeedSecond(value);
            return true;
        }

        public static Vogen.ValueObjectOrError<SeedSecond> TryFrom(int value)
        {
            if (Validate(value) is Vogen.Validation validationError && validationError != Vogen.Validation.Ok)
            {
                return new Vogen.ValueObjectOrError<SeedSecond>(validationError);
            }

            return new Vogen.ValueObjectOrError<SeedSecond>(new SeedSecond(value));
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public readonly bool IsInitialized() => _isInitialized;
        public static explicit operator SeedSecond(int value) => From(value);
        public static explicit operator int(SeedSecond value) => value.Value;
        private static SeedSecond __Deserialize(int value)
        {
            if (Validate(value) is Vogen.Validation validationError && validationError != Vogen.Validation.Ok)
            {
                SeedSecond.ThrowHelper.ThrowWhenValidationFails(validationError);
            }

            return new SeedSecond(value);
        }

        public readonly bool Equals(SeedSecond other) => !IsInitialized() || !other.IsInitialized() ? false : System.Collections.Generic.EqualityComparer<int>.Default.Equals(Value, other.Value);

        public bool Equals(SeedSecond other, System.Collections.Generic.IEqualityComparer<SeedSecond> comparer) => comparer.Equals(this, other);
        public readonly bool Equals(int primitive) => Value.Equals(primitive);
        public override readonly bool Equals(object? obj) => obj is SeedSecond other && Equals(other);
        public static bool operator ==(SeedSecond left, SeedSecond right) => left.Equals(right);
        public static bool operator !=(SeedSecond left, SeedSecond right) => !(left == right);
        public static bool operator ==(SeedSecond left, int right) => left.Value.Equals(right);
        public static bool operator ==(int left, SeedSecond right) => right.Value.Equals(left);
        public static bool operator !=(int left, SeedSecond right) => !(left == right);
        public static bool operator !=(SeedSecond left, int right) => !(left == right);
        public int CompareTo(SeedSecond other) => Value.CompareTo(other.Value);
        public int CompareTo(object? other)
        {
            if (other is null)
            {
                return 1;
            }

            if (other is SeedSecond otherValueObject)
            {
                return CompareTo(otherValueObject);
            }

            SeedSecond.ThrowHelper.ThrowArgumentException("Cannot compare to object as it is not of type " + "SeedSecond", nameof(other));
            return 0;
        }

        public static bool TryParse(System.ReadOnlySpan<byte> utf8Text, System.Globalization.NumberStyles style, System.IFormatProvider? provider, [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out SeedSecond result)
        {
            if (int.TryParse(utf8Text, style, provider, out var underlyingResult))
            {
                if (Validate(underlyingResult) != Vogen.Validation.Ok)
                {
                    result = default;
                    return false;
                }

                result = new SeedSecond(underlyingResult);
                return true;
            }

            result = default;
            return false;
        }
        public static bool TryParse(System.ReadOnlySpan<byte> utf8Text, System.IFormatProvider? provider, [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out SeedSecond result)
        {
            if (int.TryParse(utf8Text, provider, out var underlyingResult))
            {
                if (Validate(underlyingResult) != Vogen.Validation.Ok)
                {
                    result = default;
                    return false;
                }

                result = new SeedSecond(underlyingResult);
                return true;
            }

            result = default;
            return false;
        }
        public static bool TryParse(System.ReadOnlySpan<byte> utf8Text, [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out SeedSecond result)
        {
            if (int.TryParse(utf8Text, out var underlyingResult))
            {
                if (Validate(underlyingResult) != Vogen.Validation.Ok)
                {
                    result = default;
                    return false;
                }

                result = new SeedSecond(underlyingResult);
                return true;
            }

            result = default;
            return false;
        }
        public static bool TryParse(System.ReadOnlySpan<char> s, System.Globalization.NumberStyles style, System.IFormatProvider? provider, [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out SeedSecond result)
        {
            if (int.TryParse(s, style, provider, out var underlyingResult))
            {
                if (Validate(underlyingResult) != Vogen.Validation.Ok)
                {
                    result = default;
                    return false;
                }

                result = new SeedSecond(underlyingResult);
                return true;
            }

            result = default;
            return false;
        }
        public static bool TryParse(System.ReadOnlySpan<char> s, System.IFormatProvider? provider, [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out SeedSecond result)
        {
            if (int.TryParse(s, provider, out var underlyingResult))
            {
                if (Validate(underlyingResult) != Vogen.Validation.Ok)
                {
                    result = default;
                    return false;
                }

                result = new SeedSecond(underlyingResult);
                return true;
            }

            result = default;
            return false;
        }
        public static bool TryParse(System.ReadOnlySpan<char> s, [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out SeedSecond result)
        {
            if (int.TryParse(s, out var underlyingResult))
            {
                if (Validate(underlyingResult) != Vogen.Validation.Ok)
                {
                    result = default;
                    return false;
                }

                result = new SeedSecond(underlyingResult);
                return true;
            }

            result = default;
            return false;
        }
        public static bool TryParse([System.Diagnostics.CodeAnalysis.NotNullWhen(true)] string? s, System.Globalization.NumberStyles style, System.IFormatProvider? provider, [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out SeedSecond result)
        {
            if (int.TryParse(s, style, provider, out var underlyingResult))
            {
                if (Validate(underlyingResult) != Vogen.Validation.Ok)
                {
                    result = default;
                    return false;
                }

                result = new SeedSecond(underlyingResult);
                return true;
            }

            result = default;
            return false;
        }
        public static bool TryParse([System.Diagnostics.CodeAnalysis.NotNullWhen(true)] string? s, System.IFormatProvider? provider, [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out SeedSecond result)
        {
            if (int.TryParse(s, provider, out var underlyingResult))
            {
                if (Validate(underlyingResult) != Vogen.Validation.Ok)
                {
                    result = default;
                    return false;
                }

                result = new SeedSecond(underlyingResult);
                return true;
            }

            result = default;
            return false;
        }
        public static bool TryParse([System.Diagnostics.CodeAnalysis.NotNullWhen(true)] string? s, [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out SeedSecond result)
        {
            if (int.TryParse(s, out var underlyingResult))
            {
                if (Validate(underlyingResult) != Vogen.Validation.Ok)
                {
                    result = default;
                    return false;
                }

                result = new SeedSecond(underlyingResult);
                return true;
            }

            result = default;
            return false;
        }
        public static SeedSecond Parse(System.ReadOnlySpan<byte> utf8Text, System.Globalization.NumberStyles style, System.IFormatProvider? provider) => From(int.Parse(utf8Text, style, provider));
        public static SeedSecond Parse(System.ReadOnlySpan<byte> utf8Text, System.IFormatProvider? provider) => From(int.Parse(utf8Text, provider));
        public static SeedSecond Parse(System.ReadOnlySpan<char> s, System.Globalization.NumberStyles style, System.IFormatProvider? provider) => From(int.Parse(s, style, provider));
        public static SeedSecond Parse(System.ReadOnlySpan<char> s, System.IFormatProvider? provider) => From(int.Parse(s, provider));
        public static SeedSecond Parse(string s) => From(int.Parse(s));
        public static SeedSecond Parse(string s, System.Globalization.NumberStyles style) => From(int.Parse(s, style));
        public static SeedSecond Parse(string s, System.Globalization.NumberStyles style, System.IFormatProvider? provider) => From(int.Parse(s, style, provider));
        public static SeedSecond Parse(string s, System.IFormatProvider? provider) => From(int.Parse(s, provider));
        public string ToString([System.Diagnostics.CodeAnalysis.StringSyntax(System.Diagnostics.CodeAnalysis.StringSyntaxAttribute.NumericFormat)] string? format, System.IFormatProvider? provider) => IsInitialized() ? Value.ToString(format, provider) : "[UNINITIALIZED]";
        public bool TryFormat(System.Span<char> destination, out int charsWritten, [System.Diagnostics.CodeAnalysis.StringSyntax(System.Diagnostics.CodeAnalysis.StringSyntaxAttribute.NumericFormat)] System.ReadOnlySpan<char> format, System.IFormatProvider? provider)
        {
            charsWritten = 0;
            return !IsInitialized() || Value.TryFormat(destination, out charsWritten, format, provider);
        }

        public bool TryFormat(System.Span<byte> utf8Destination, out int bytesWritten, [System.Diagnostics.CodeAnalysis.StringSyntax(System.Diagnostics.CodeAnalysis.StringSyntaxAttribute.NumericFormat)] System.ReadOnlySpan<char> format, System.IFormatProvider? provider)
        {
            bytesWritten = 0;
            return !IsInitialized() || Value.TryFormat(utf8Destination, out bytesWritten, format, provider);
        }

        public override readonly int GetHashCode() => System.Collections.Generic.EqualityComparer<int>.Default.GetHashCode(Value);
        public override string ToString() => IsInitialized() ? Value.ToString() ?? "" : "[UNINITIALIZED]";
        public string ToString(System.IFormatProvider? provider) => IsInitialized() ? Value.ToString(provider) ?? "" : "[UNINITIALIZED]";
        public string ToString([System.Diagnostics.CodeAnalysis.StringSyntax(System.Diagnostics.CodeAnalysis.StringSyntaxAttribute.NumericFormat)] string? format) => IsInitialized() ? Value.ToString(format) ?? "" : "[UNINITIALIZED]";
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private readonly void EnsureInitialized()
        {
            if (!IsInitialized())
            {
                SeedSecond.ThrowHelper.ThrowWhenNotInitialized();
            }
        }

        public class SeedSecondSystemTextJsonConverter : JsonConverter<SeedSecond>
        {
            public override SeedSecond Read(ref Utf8JsonReader reader, System.Type typeToConvert, JsonSerializerOptions options) => __Deserialize(JsonSerializer.Deserialize<int>(ref reader, (JsonTypeInfo<int>)options.GetTypeInfo(typeof(int))));
            public override void Write(Utf8JsonWriter writer, SeedSecond value, JsonSerializerOptions options) => JsonSerializer.Serialize(writer, value.Value, options);
            public override SeedSecond ReadAsPropertyName(ref Utf8JsonReader reader, System.Type typeToConvert, JsonSerializerOptions options) => __Deserialize(int.Parse(reader.GetString()!, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture));
            public override void WriteAsPropertyName(Utf8JsonWriter writer, SeedSecond value, JsonSerializerOptions options) => writer.WritePropertyName(value.Value.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        private class SeedSecondTypeConverter : System.ComponentModel.TypeConverter
        {
            public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext? context, System.Type sourceType) => sourceType == typeof(int) ? true : sourceType == typeof(string) ? true : base.CanConvertFrom(context, sourceType);

            public override object? ConvertFrom(System.ComponentModel.ITypeDescriptorContext? context, System.Globalization.CultureInfo? culture, object? value)
            {
                if ((value as int?) is { } underlying)
                {
                    return __Deserialize(underlying);
                }

                if ((value as string) is { } asString)
                {
                    if (!string.IsNullOrEmpty(asString))
                    {
                        if (int.TryParse(asString, out var parsed))
                        {
                            return __Deserialize(parsed);
                        }
                    }
                }

                return base.ConvertFrom(context, culture, value);
            }

            public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext? context, System.Type? sourceType) => sourceType == typeof(int) ? true : sourceType == typeof(string) ? true : base.CanConvertTo(context, sourceType);

            public override object? ConvertTo(System.ComponentModel.ITypeDescriptorContext? context, System.Globalization.CultureInfo? culture, object? value, System.Type? destinationType)
            {
                if (value is SeedSecond typedValue)
                {
                    if (destinationType == typeof(int))
                    {
                        return typedValue.Value;
                    }


                    if (destinationType == typeof(string))
                    {
                        return typedValue.Value.ToString();
                    }
                }

                return base.ConvertTo(context, culture, value, destinationType);
            }
        }

        internal sealed class SeedSecondDebugView
        {
            private readonly SeedSecond _t;
            private SeedSecondDebugView(SeedSecond t) => _t = t;
            public bool IsInitialized => _t.IsInitialized();
            public string UnderlyingType => "System.Int32";
            public string Value => _t.IsInitialized() ? $"{_t._value}" : "[not initialized]";
            public string Conversions => "Default";
        }

        private static class ThrowHelper
        {
            [System.Diagnostics.CodeAnalysis.DoesNotReturn]
            internal static void ThrowInvalidOperationException(string message) => throw new System.InvalidOperationException(message);
            [System.Diagnostics.CodeAnalysis.DoesNotReturn]
            internal static void ThrowArgumentException(string message, string arg) => throw new System.ArgumentException(message, arg);
            [System.Diagnostics.CodeAnalysis.DoesNotReturn]
            internal static void ThrowWhenCreatedWithNull() => throw new Vogen.ValueObjectValidationException("Cannot create a value object with null.");
            [System.Diagnostics.CodeAnalysis.DoesNotReturn]
            internal static void ThrowWhenNotInitialized() => throw new Vogen.ValueObjectValidationException("Use of uninitialized Value Object.");
            [System.Diagnostics.CodeAnalysis.DoesNotReturn]
            internal static void ThrowWhenNotInitialized(System.Diagnostics.StackTrace? stackTrace) => throw new Vogen.ValueObjectValidationException("Use of uninitialized Value Object at: " + stackTrace);
            [System.Diagnostics.CodeAnalysis.DoesNotReturn]
            internal static void ThrowWhenValidationFails(Vogen.Validation validation)
            {
                var exception = new Vogen.ValueObjectValidationException(validation.ErrorMessage);
                if (validation.Data is not null)
                {
                    foreach (var kvp in validation.Data)
                    {
                        exception.Data[kvp.Key] = kvp.Value;
                    }
                }

                throw exception;
            }
        }
    }
}
#pragma warning restore 1591
