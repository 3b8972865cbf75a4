using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Text.Json.Serialization;
using System.Text.Json;
using System.Runtime.CompilerServices;
using Vogen;
using static Vogen.Validation;
#pragma warning disable CS0169
#pragma warning disable CS0282
namespace SyncClientUpdater.TaskScheduling;
#nullable disable
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Vogen", "6.0.0.0")]
[global::System.Text.Json.Serialization.JsonConverterAttribute(typeof(SeedMinute.SeedMinuteSystemTextJsonConverter))]
[global::System.ComponentModel.TypeConverterAttribute(typeof(SeedMinute.SeedMinuteTypeConverter))]
[global::System.Diagnostics.DebuggerTypeProxyAttribute(typeof(SeedMinute.SeedMinuteDebugView))]
[global::System.Diagnostics.DebuggerDisplayAttribute("Underlying type: System.Int32, Value = { _value }")]
internal struct SeedMinute : System.IEquatable<SeedMinute>,
    System.IEquatable<int>,
    System.IComparable<SeedMinute>, System.IComparable,
    System.IParsable<SeedMinute>,
    System.ISpanParsable<SeedMinute>
#if NET7_0_OR_GREATER
    , System.IUtf8SpanParsable<SeedMinute>
#endif
    , System.IFormattable
    , System.ISpanFormattable
#if NET7_0_OR_GREATER
    , System.IUtf8SpanFormattable
#endif
{
    private const int MinValue = 1;
    private const int MaxValue = 59;
    private static readonly int[] _disallowedValues = [15, 30, 45];
    private readonly int _value;
    private readonly bool _isInitialized;

    private static Validation Validate(int value)
    {
        if (value is < MinValue or > MaxValue)
        {
            return Invalid($"{nameof(SeedMinute)} must be in the range {MinValue} to {MaxValue} (inclusive).");
        }

        if (_disallowedValues.Contains(value))
        {
            return Invalid($"{nameof(SeedMinute)} cannot be one of the values '{string.Join(", ", _disallowedValues)}'.");
        }

        return Ok;
    }

    /// <summary>
    /// Random number between 1 - 59, exclusive of 15, 30 and 45
    /// </summary>
    public static SeedMinute Generate()
    {
        var value = Random.Shared.Next(MinValue, MaxValue + 1);
        while (Validate(value) != Ok)
        {
            value = Random.Shared.Next(MinValue, MaxValue + 1);
        }
        return (SeedMinute)value;
    }   

    /// <summary>
    /// The underlying primitive value.
    /// </summary>
    public readonly int Value {
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        [global::System.Diagnostics.DebuggerStepThroughAttribute]
        get {
            EnsureInitialized();
            return _value;
        }
    }

    
    /// <summary>
    /// The default constructor has been deliberately disallowed. Use the From method to create an instance of this type.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
    public SeedMinute()
    {
        _isInitialized = false;
        _value = 0;
    }

    [global::System.Diagnostics.DebuggerStepThroughAttribute]
    SeedMinute(int value)
    {
        _value = value;
        _isInitialized = true;
    }

    /// <summary>
    /// Creates an instance of <see cref="SeedMinute"/>.
    /// </summary>
    /// <param name="value">The underlying primitive value.</param>
    /// <exception cref="global::Vogen.ValueObjectValidationException">Thrown if any validation on the underlying value fails.</exception>
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public static SeedMinute From(int value)
    {
        var validation = Validate(value);

        if (validation != Ok)
        {
            ThrowHelper.ThrowWhenValidationFails(validation);
        }

        return new SeedMinute(value);
    }

    /// <summary>
    /// Attempts to convert the underlying value to an instance of this type.
    /// </summary>
    /// <param name="value">The underlying primitive value.</param>
    /// <param name="vo">The created value object when the underlying value is valid, otherwise <c>default</c>.</param>
    /// <returns><c>true</c> when the value converts successfully, otherwise <c>false</c>.</returns>
    public static bool TryFrom([global::System.Diagnostics.CodeAnalysis.NotNullWhenAttribute(true)] int value, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhenAttribute(false)] out SeedMinute vo)
    {
        var validation = Validate(value);

        if (validation != Ok)
        {
            vo = default;
            return false;
        }

        vo = new SeedMinute(value);
        return true;
    }

    /// <summary>
    /// Attempts to convert the underlying value to an instance of this type, returning either an instance
    /// or a <c>string[]</c> of errors.
    /// </summary>
    /// <param name="value">The underlying primitive value.</param>
    /// <returns>
    /// An instance contains a value object or a <c>string[]</c> of error messages. It cannot contain both.
    /// </returns>
    public static ValueObjectOrError<SeedMinute> TryFrom(int value)
    {
        var validation = Validate(value);

        return validation != Ok
            ? new ValueObjectOrError<SeedMinute>(validation)
            : new ValueObjectOrError<SeedMinute>(new SeedMinute(value));
    }

    /// <summary>
    /// Indicates whether or not the value object has been initialized.
    /// </summary>
    /// <returns><c>true</c> if initialized, otherwise <c>false</c>.</returns>
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public readonly bool IsInitialized() => _isInitialized;

    
    /// <summary>
    /// Explicit conversion operator for creating value objects from an underlying value.
    /// </summary>
    /// <param name="value">The underlying value.</param>
    /// <exception cref="global::Vogen.ValueObjectValidationException">Thrown if any validation on the underlying value fails.</exception>
    public static explicit operator global::SyncClientUpdater.TaskScheduling.SeedMinute(int value) => From(value);
    
    /// <summary>
    /// Explicit conversion operator for getting the underlying value from a value object.
    /// </summary>
    /// <param name="value">The value object.</param>
    public static explicit operator int(global::SyncClientUpdater.TaskScheduling.SeedMinute value) => value.Value;

    private static global::SyncClientUpdater.TaskScheduling.SeedMinute __Deserialize(int value)
    {
        var validation = Validate(value);

        if (validation != Ok)
        {
            ThrowHelper.ThrowWhenValidationFails(validation);
        }

        return new SeedMinute(value);
    }

    public readonly bool Equals(global::SyncClientUpdater.TaskScheduling.SeedMinute other)
    {
        if (!IsInitialized())
        {
            return false;
        }

        return !other.IsInitialized() ? false : global::System.Collections.Generic.EqualityComparer<int>.Default.Equals(Value, other.Value);
    }

    /// <summary>
    /// Allows <see cref="EqualityComparer{T}"/> to be used internally in collections and other places.
    /// </summary>
    public bool Equals(global::SyncClientUpdater.TaskScheduling.SeedMinute other, global::System.Collections.Generic.IEqualityComparer<global::SyncClientUpdater.TaskScheduling.SeedMinute> comparer) => comparer.Equals(this, other);

    // ReSharper disable once ArgumentsStyleLiteral
    public readonly bool Equals(int primitive) => Value.Equals(primitive);

    public override readonly bool Equals(object obj)
	{
		if (obj is global::SyncClientUpdater.TaskScheduling.SeedMinute)
        {
            var temp = (global::SyncClientUpdater.TaskScheduling.SeedMinute)obj;
            return Equals(temp);
        }

        return false;
    }

    public static bool operator ==(global::SyncClientUpdater.TaskScheduling.SeedMinute left, global::SyncClientUpdater.TaskScheduling.SeedMinute right) => left.Equals(right);

    public static bool operator !=(global::SyncClientUpdater.TaskScheduling.SeedMinute left, global::SyncClientUpdater.TaskScheduling.SeedMinute right) => !(left == right);

    public static bool operator ==(global::SyncClientUpdater.TaskScheduling.SeedMinute left, int right) => left.Value.Equals(right);

    public static bool operator ==(int left, global::SyncClientUpdater.TaskScheduling.SeedMinute right) => right.Value.Equals(left);

    public static bool operator !=(int left, global::SyncClientUpdater.TaskScheduling.SeedMinute right) => !(left == right);

    public static bool operator !=(global::SyncClientUpdater.TaskScheduling.SeedMinute left, int right) => !(left == right);

    /// <summary>
    /// Allows instances of this struct to be compared.
    /// </summary>
    public int CompareTo(global::SyncClientUpdater.TaskScheduling.SeedMinute other) => Value.CompareTo(other.Value);

    /// <summary>
    /// Allows instances of this struct to be compared.
    /// </summary>
    /// <exception cref="global::System.ArgumentException">Thrown if <paramref name="other"/> cannot be compared as it is not the correct type.</exception>
    public int CompareTo(object other)
    {
        if (other is null)
        {
            return 1;
        }

        if (other is global::SyncClientUpdater.TaskScheduling.SeedMinute)
        {
            var temp = (global::SyncClientUpdater.TaskScheduling.SeedMinute)other;
            return CompareTo(temp);
        }

        ThrowHelper.ThrowArgumentException("Cannot compare to object as it is not of type SeedMinute", "other");
        return 0; // stop the compiler from complaining.
    }

    public static bool TryParse(global::System.ReadOnlySpan<byte> utf8Text, global::System.Globalization.NumberStyles style, global::System.IFormatProvider provider, [global::System.Diagnostics.CodeAnalysis.NotNullWhenAttribute(true)] out global::SyncClientUpdater.TaskScheduling.SeedMinute result)
    {
        if (int.TryParse(utf8Text, style, provider, out var val))
        {
            var validation = Validate(val);

            if (validation != Ok)
            {
                result = default;
                return false;
            }

            result = new SeedMinute(val);
            return true;

        }

        result = default;
        return false;
    }

    public static bool TryParse(global::System.ReadOnlySpan<byte> utf8Text, global::System.IFormatProvider provider, [global::System.Diagnostics.CodeAnalysis.NotNullWhenAttribute(true)] out global::SyncClientUpdater.TaskScheduling.SeedMinute result)
    {
        if (int.TryParse(utf8Text, provider, out var val))
        {
            var validation = Validate(val);

            if (validation != Ok)
            {
                result = default;
                return false;
            }

            result = new SeedMinute(val);
            return true;

        }

        result = default;
        return false;
    }

    public static bool TryParse(global::System.ReadOnlySpan<byte> utf8Text, [global::System.Diagnostics.CodeAnalysis.NotNullWhenAttribute(true)] out global::SyncClientUpdater.TaskScheduling.SeedMinute result)
    {
        if (int.TryParse(utf8Text, out var val))
        {
            var validation = Validate(val);

            if (validation != Ok)
            {
                result = default;
                return false;
            }

            result = new SeedMinute(val);
            return true;

        }

        result = default;
        return false;
    }

    public static bool TryParse(global::System.ReadOnlySpan<char> s, global::System.Globalization.NumberStyles style, global::System.IFormatProvider provider, [global::System.Diagnostics.CodeAnalysis.NotNullWhenAttribute(true)] out global::SyncClientUpdater.TaskScheduling.SeedMinute result)
    {
        if (int.TryParse(s, style, provider, out var val))
        {
            var validation = Validate(val);

            if (validation != Ok)
            {
                result = default;
                return false;
            }

            result = new SeedMinute(val);
            return true;

        }

        result = default;
        return false;
    }

    public static bool TryParse(global::System.ReadOnlySpan<char> s, global::System.IFormatProvider provider, [global::System.Diagnostics.CodeAnalysis.NotNullWhenAttribute(true)] out global::SyncClientUpdater.TaskScheduling.SeedMinute result)
    {
        if (int.TryParse(s, provider, out var val))
        {
            var validation = Validate(val);

            if (validation != Ok)
            {
                result = default;
                return false;
            }

            result = new SeedMinute(val);
            return true;

        }

        result = default;
        return false;
    }

    public static bool TryParse(global::System.ReadOnlySpan<char> s, [global::System.Diagnostics.CodeAnalysis.NotNullWhenAttribute(true)] out global::SyncClientUpdater.TaskScheduling.SeedMinute result)
    {
        if (int.TryParse(s, out var val))
        {
            var validation = Validate(val);

            if (validation != Ok)
            {
                result = default;
                return false;
            }

            result = new SeedMinute(val);
            return true;

        }

        result = default;
        return false;
    }

    public static bool TryParse(string s, global::System.Globalization.NumberStyles style, global::System.IFormatProvider provider, [global::System.Diagnostics.CodeAnalysis.NotNullWhenAttribute(true)] out global::SyncClientUpdater.TaskScheduling.SeedMinute result)
    {
        if (int.TryParse(s, style, provider, out var val))
        {
            var validation = Validate(val);

            if (validation != Ok)
            {
                result = default;
                return false;
            }

            result = new SeedMinute(val);
            return true;

        }

        result = default;
        return false;
    }

    public static bool TryParse(string s, global::System.IFormatProvider provider, [global::System.Diagnostics.CodeAnalysis.NotNullWhenAttribute(true)] out global::SyncClientUpdater.TaskScheduling.SeedMinute result)
    {
        if (int.TryParse(s, provider, out var val))
        {
            var validation = Validate(val);

            if (validation != Ok)
            {
                result = default;
                return false;
            }

            result = new SeedMinute(val);
            return true;
        }

        result = default;
        return false;
    }

    public static bool TryParse(string s, [global::System.Diagnostics.CodeAnalysis.NotNullWhenAttribute(true)] out global::SyncClientUpdater.TaskScheduling.SeedMinute result)
    {
        if (int.TryParse(s, out var val))
        {
            var validation = Validate(val);

            if (validation != Ok)
            {
                result = default;
                return false;
            }

            result = new SeedMinute(val);
            return true;
        }

        result = default;
        return false;
    }

    public static global::SyncClientUpdater.TaskScheduling.SeedMinute Parse(global::System.ReadOnlySpan<byte> utf8Text, global::System.Globalization.NumberStyles style, global::System.IFormatProvider provider) => From(int.Parse(utf8Text, style, provider));

    public static global::SyncClientUpdater.TaskScheduling.SeedMinute Parse(global::System.ReadOnlySpan<byte> utf8Text, global::System.IFormatProvider provider) => From(int.Parse(utf8Text, provider));

    public static global::SyncClientUpdater.TaskScheduling.SeedMinute Parse(global::System.ReadOnlySpan<char> s, global::System.Globalization.NumberStyles style, global::System.IFormatProvider provider) => From(int.Parse(s, style, provider));

    public static global::SyncClientUpdater.TaskScheduling.SeedMinute Parse(global::System.ReadOnlySpan<char> s, global::System.IFormatProvider provider) => From(int.Parse(s, provider));

    public static global::SyncClientUpdater.TaskScheduling.SeedMinute Parse(string s) => From(int.Parse(s));

    public static global::SyncClientUpdater.TaskScheduling.SeedMinute Parse(string s, global::System.Globalization.NumberStyles style) => From(int.Parse(s, style));

    public static global::SyncClientUpdater.TaskScheduling.SeedMinute Parse(string s, global::System.Globalization.NumberStyles style, global::System.IFormatProvider provider) => From(int.Parse(s, style, provider));

    public static global::SyncClientUpdater.TaskScheduling.SeedMinute Parse(string s, global::System.IFormatProvider provider) => From(int.Parse(s, provider));
    public string ToString([global::System.Diagnostics.CodeAnalysis.StringSyntax("NumericFormat")] string format, global::System.IFormatProvider provider)
    {
        if (!IsInitialized())
        {
            return "[UNINITIALIZED]";
        }

        return Value.ToString(format, provider);
    }

    public bool TryFormat(global::System.Span<char> destination, out int charsWritten, [global::System.Diagnostics.CodeAnalysis.StringSyntax("NumericFormat")] global::System.ReadOnlySpan<char> format, global::System.IFormatProvider provider)
    {
        charsWritten = 0;
        if (!IsInitialized())
        {
            return true;
        }

        return Value.TryFormat(destination, out charsWritten, format, provider);
    }

    public bool TryFormat(global::System.Span<byte> utf8Destination, out int bytesWritten, [global::System.Diagnostics.CodeAnalysis.StringSyntax("NumericFormat")] global::System.ReadOnlySpan<char> format, global::System.IFormatProvider provider)
    {
        bytesWritten = 0;
        if (!IsInitialized())
        {
            return true;
        }

        return Value.TryFormat(utf8Destination, out bytesWritten, format, provider);
    }

    public override readonly int GetHashCode() => global::System.Collections.Generic.EqualityComparer<int>.Default.GetHashCode(Value);

    public override string ToString()
    {
        if (!IsInitialized())
        {
            return "[UNINITIALIZED]";
        }

        return Value.ToString() ?? "";
    }

    public string ToString(global::System.IFormatProvider provider)
    {
        if (!IsInitialized())
        {
            return "[UNINITIALIZED]";
        }

        return Value.ToString(provider) ?? "";
    }

    public string ToString([global::System.Diagnostics.CodeAnalysis.StringSyntax("NumericFormat")] string format)
    {
        if (!IsInitialized())
        {
            return "[UNINITIALIZED]";
        }

        return Value.ToString(format) ?? "";
    }

    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    readonly void EnsureInitialized()
    {
        if (!IsInitialized())
        {
            ThrowHelper.ThrowWhenNotInitialized();
        }
    }
    
    public class SeedMinuteSystemTextJsonConverter : global::System.Text.Json.Serialization.JsonConverter<global::SyncClientUpdater.TaskScheduling.SeedMinute>
    {
        public override global::SyncClientUpdater.TaskScheduling.SeedMinute Read(ref global::System.Text.Json.Utf8JsonReader reader, global::System.Type typeToConvert, global::System.Text.Json.JsonSerializerOptions options) => __Deserialize(global::System.Text.Json.JsonSerializer.Deserialize<int>(ref reader, (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<int>)options.GetTypeInfo(typeof(int))));

        public override void Write(global::System.Text.Json.Utf8JsonWriter writer, global::SyncClientUpdater.TaskScheduling.SeedMinute value, global::System.Text.Json.JsonSerializerOptions options) => global::System.Text.Json.JsonSerializer.Serialize(writer, value.Value, options);

        public override global::SyncClientUpdater.TaskScheduling.SeedMinute ReadAsPropertyName(ref global::System.Text.Json.Utf8JsonReader reader, global::System.Type typeToConvert, global::System.Text.Json.JsonSerializerOptions options) => __Deserialize(global::System.Int32.Parse(reader.GetString(), global::System.Globalization.NumberStyles.Any, global::System.Globalization.CultureInfo.InvariantCulture));

        public override void WriteAsPropertyName(global::System.Text.Json.Utf8JsonWriter writer, global::SyncClientUpdater.TaskScheduling.SeedMinute value, global::System.Text.Json.JsonSerializerOptions options) => writer.WritePropertyName(value.Value.ToString(global::System.Globalization.CultureInfo.InvariantCulture));
    }
    
    
    private class SeedMinuteTypeConverter : global::System.ComponentModel.TypeConverter
    {
        public override bool CanConvertFrom(global::System.ComponentModel.ITypeDescriptorContext context, global::System.Type sourceType) => sourceType == typeof(int) || sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);

        public override object ConvertFrom(global::System.ComponentModel.ITypeDescriptorContext context, global::System.Globalization.CultureInfo culture, object value)
        {
    
            switch (value)
            {
                case int t: return __Deserialize(t);
                case string str when !string.IsNullOrEmpty((string)value) && int.TryParse((string)value, out var num): return __Deserialize(num);
                default: return base.ConvertFrom(context, culture, value);
            }
        }

        public override bool CanConvertTo(global::System.ComponentModel.ITypeDescriptorContext context, global::System.Type sourceType) => sourceType == typeof(int) || sourceType == typeof(string) || base.CanConvertTo(context, sourceType);

        public override object ConvertTo(global::System.ComponentModel.ITypeDescriptorContext context, global::System.Globalization.CultureInfo culture, object value, global::System.Type destinationType)
        {
            if (value is global::SyncClientUpdater.TaskScheduling.SeedMinute)
            {
                var obj = (global::SyncClientUpdater.TaskScheduling.SeedMinute)value;
                if (destinationType == typeof(int))            
                {
                    return obj.Value;
                }

                if (destinationType == typeof(string))
                {
                    return obj.Value.ToString();
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
    
    
    internal sealed class SeedMinuteDebugView
    {
        private readonly global::SyncClientUpdater.TaskScheduling.SeedMinute _t;
        private SeedMinuteDebugView(global::SyncClientUpdater.TaskScheduling.SeedMinute t) => _t = t;
        
        public bool IsInitialized => _t.IsInitialized();

        public string UnderlyingType => "System.Int32";

        public string Value => IsInitialized ? _t._value.ToString() : "[not initialized]";

        public string Conversions => "Default";
    }
    
    static class ThrowHelper
    {
        [global::System.Diagnostics.CodeAnalysis.DoesNotReturn]
        internal static void ThrowInvalidOperationException(string message) => throw new global::System.InvalidOperationException(message);

        [global::System.Diagnostics.CodeAnalysis.DoesNotReturn]
        internal static void ThrowArgumentException(string message, string arg) => throw new global::System.ArgumentException(message, arg);


        [global::System.Diagnostics.CodeAnalysis.DoesNotReturn]
        internal static void ThrowWhenCreatedWithNull() => throw new global::Vogen.ValueObjectValidationException("Cannot create a value object with null.");

        [global::System.Diagnostics.CodeAnalysis.DoesNotReturn]
        internal static void ThrowWhenNotInitialized() => throw new global::Vogen.ValueObjectValidationException("Use of uninitialized Value Object.");

        [System.Diagnostics.CodeAnalysis.DoesNotReturn]
        internal static void ThrowWhenNotInitialized(StackTrace stackTrace) => throw new global::Vogen.ValueObjectValidationException("Use of uninitialized Value Object at: " + stackTrace);

        [global::System.Diagnostics.CodeAnalysis.DoesNotReturn]
        internal static void ThrowWhenValidationFails(Validation validation)
        {
            var exception = new global::Vogen.ValueObjectValidationException(validation.ErrorMessage);
            
            if (validation.Data is not null)
            {
                foreach (var prop in validation.Data)
                {
                    exception.Data[prop.Key] = prop.Value;
                }
            }

            throw exception;
        }
    }
}
