using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Collections.Generic;
using System;
using System.Text.Json;
using System.Net.Http.Headers;
using System.Diagnostics;

namespace SyncClientUpdater.Feed;

[Vogen.Instance("EDA", "eda", "")]
[ExcludeFromCodeCoverage]
[System.CodeDom.Compiler.GeneratedCode("Vogen", "6.0.0.0")]
[JsonConverter(typeof(BrandShortNameSystemTextJsonConverter))]
[TypeConverter(typeof(BrandShortNameTypeConverter))]
[DebuggerTypeProxy(typeof(BrandShortNameDebugView))]
[DebuggerDisplay("Underlying type: System.String, Value = { _value }")]
internal struct BrandShortName : IEquatable<BrandShortName>, IEquatable<string>, IComparable<BrandShortName>, IComparable, IParsable<BrandShortName>
{

    /// <summary>
    /// Represents the EDA brand
    /// </summary>
    private const string EDA_BRAND = "eda";
    public static readonly BrandShortName EDA = new(EDA_BRAND);

    private readonly bool _isInitialized = default;
    private readonly string _value = default!;
    private static Vogen.Validation Validate(string value) =>
        value == EDA_BRAND
            ? Vogen.Validation.Ok
            : Vogen.Validation.Invalid($"BrandShortName '{value}' must be one of the defined values.");

    internal sealed class BrandShortNameDebugView
    {
        private readonly BrandShortName _t;

        private BrandShortNameDebugView(BrandShortName t) => _t = t;

        public bool IsInitialized => _t.IsInitialized();
        public string UnderlyingType => "System.String";
        public string? Value => _t.IsInitialized() ? _t._value.ToString() : "[not initialized]";
        public string Conversions => """Default""";

    }

    [DebuggerStepThrough]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public BrandShortName() => (_isInitialized, _value) = (false, null!);

    [DebuggerStepThrough]
    private BrandShortName(string value) => (_value, _isInitialized) = (value, true);

    public readonly string Value
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [DebuggerStepThrough]
        get
        {
            EnsureInitialized();
            return _value;
        }
    }

    /// <summary>
    /// This will throw if validation fails
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static BrandShortName From(string value)
    {
        if (Validate(value) is { } vr && vr != Vogen.Validation.Ok)
            ThrowHelper.ThrowWhenValidationFails(vr);
        
        return new BrandShortName(value);
    }

    /// <summary>
    /// This will not throw if validation fails, instead it will return <c>false</c>.
    /// </summary>
    public static bool TryFrom(
            [NotNullWhen(true)] string? value,
            [MaybeNullWhen(false)] out BrandShortName u)
    {
        if (value is null)
        {
            u = default;
            return false;
        }
        if (Validate(value) is { } vr && vr != Vogen.Validation.Ok)
        {
            u = default;
            return false;
        }

        u = new BrandShortName(value);
        return true;
    }

    /// <summary>
    /// This will not throw if validation fails, instead it will return a <see cref="Vogen.ValueObjectOrError{TValueObject}"/> instance
    /// </summary>
    public static Vogen.ValueObjectOrError<BrandShortName> TryFrom(string value)
    {
        if (value is null)
            return new Vogen.ValueObjectOrError<BrandShortName>(Vogen.Validation.Invalid("The value provided was null"));
        if (Validate(value) is { } vr && vr != Vogen.Validation.Ok)
            return new Vogen.ValueObjectOrError<BrandShortName>(vr);

        return new Vogen.ValueObjectOrError<BrandShortName>(new BrandShortName(value));
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public readonly bool IsInitialized() => _isInitialized;

    public static explicit operator BrandShortName(string? value) => From(value!);
    public static explicit operator string?(BrandShortName value) => value.Value;

    /// <summary>
    /// This is only intended for serialization and model binding frameworks, not for consumers.
    /// </summary>
    private static BrandShortName __Deserialize(string value)
    {
        if (value == EDA.Value) return EDA;

        var validation = Validate(value);
        if (validation != Vogen.Validation.Ok)
            ThrowHelper.ThrowWhenValidationFails(validation);

        return new BrandShortName(value);
    }

    public readonly bool Equals(BrandShortName other)
    {
        if (!IsInitialized() || !other.IsInitialized())
            return false;

        return EqualityComparer<System.String>.Default.Equals(Value, other.Value);
    }

    public bool Equals(BrandShortName other, IEqualityComparer<BrandShortName> comparer)
    {
        return comparer.Equals(this, other);
    }

    public readonly bool Equals(string? primitive) => Value.Equals(primitive);

    public readonly bool Equals(string primitive, StringComparer comparer) => comparer.Equals(Value, primitive);

    public override readonly bool Equals(object? obj) => obj is BrandShortName other && Equals(other);

    public static bool operator ==(BrandShortName left, BrandShortName right) => left.Equals(right);
    public static bool operator !=(BrandShortName left, BrandShortName right) => !(left == right);
    public static bool operator ==(BrandShortName left, string right) => left.Value.Equals(right);
    public static bool operator ==(string left, BrandShortName right) => right.Value.Equals(left);
    public static bool operator !=(string left, BrandShortName right) => !(left == right);
    public static bool operator !=(BrandShortName left, string right) => !(left == right);

    public int CompareTo(BrandShortName other) => Value.CompareTo(other.Value);

    public int CompareTo(object? other)
    {
        if (other is null)
            return 1;

        if (other is BrandShortName f)
            return CompareTo(f);

        ThrowHelper.ThrowArgumentException("Cannot compare to object as it is not of type BrandShortName", nameof(other));
        return default;
    }

    public static bool TryParse(
            [NotNullWhen(true)] string? s,
            IFormatProvider? provider,
            [MaybeNullWhen(false)] out BrandShortName result)
    {
        if (s == null)
        {
            result = default;
            return false;
        }
        if (Validate(s) is { } vr && vr != Vogen.Validation.Ok)
        {
            result = default;
            return false;
        }
        
        result = new BrandShortName(s);
        return true;
    }

    public static BrandShortName Parse(string s, IFormatProvider? provider)
    {
        return From(s!);
    }

    public override readonly int GetHashCode() => EqualityComparer<System.String>.Default.GetHashCode(Value);

    public override string ToString() => !IsInitialized() ? "[UNINITIALIZED]" : Value.ToString()!;

    public string ToString(IFormatProvider provider) => !IsInitialized() ? "[UNINITIALIZED]" : Value.ToString(provider)!;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private readonly void EnsureInitialized()
    {
        if (!IsInitialized())
            ThrowHelper.ThrowWhenNotInitialized();
    }

    private static class ThrowHelper
    {
        [System.Diagnostics.CodeAnalysis.DoesNotReturn]
        internal static void ThrowInvalidOperationException(string message)
        {
            throw new InvalidOperationException(message);
        }

        [System.Diagnostics.CodeAnalysis.DoesNotReturn]
        internal static void ThrowArgumentException(string message, string arg)
        {
            throw new ArgumentException(message, arg);
        }

        [System.Diagnostics.CodeAnalysis.DoesNotReturn]
        internal static void ThrowWhenCreatedWithNull()
        {
            throw new global::Vogen.ValueObjectValidationException("Cannot create a value object with null.");
        }
        
        [System.Diagnostics.CodeAnalysis.DoesNotReturn]
        internal static void ThrowWhenNotInitialized()
        {
            throw new global::Vogen.ValueObjectValidationException("Use of uninitialized Value Object.");
        }

        [System.Diagnostics.CodeAnalysis.DoesNotReturn]
        internal static void ThrowWhenNotInitialized(StackTrace? stackTrace)
        {
            throw new global::Vogen.ValueObjectValidationException("Use of uninitialized Value Object at: " + stackTrace);
        }

        [System.Diagnostics.CodeAnalysis.DoesNotReturn]
        internal static void ThrowWhenValidationFails(global::Vogen.Validation validation)
        {
            var exception = new global::Vogen.ValueObjectValidationException(validation.ErrorMessage);
            if (validation.Data is not null)
            {
                foreach (var kvp in (Dictionary<object, object>)validation.Data)
                {
                    exception.Data[kvp.Key] = kvp.Value;
                }
            }

            throw exception;
        }
    }

    public class BrandShortNameSystemTextJsonConverter : JsonConverter<BrandShortName>
    {
        public override BrandShortName Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) => __Deserialize(reader.GetString()!);

        public override void Write(Utf8JsonWriter writer, BrandShortName value, JsonSerializerOptions options) => writer.WriteStringValue(value.Value);


        public override BrandShortName ReadAsPropertyName(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) => __Deserialize(reader.GetString()!);


        public override void WriteAsPropertyName(Utf8JsonWriter writer, BrandShortName value, JsonSerializerOptions options) => writer.WritePropertyName(value.Value);

    }

    private class BrandShortNameTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext? context, Type sourceType) => sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);

        public override object? ConvertFrom(ITypeDescriptorContext? context, System.Globalization.CultureInfo? culture, object value)
        {
            if (value is string s)
                return __Deserialize(s);

            return base.ConvertFrom(context, culture, value);
        }

        public override bool CanConvertTo(ITypeDescriptorContext? context, Type? destinationType) => destinationType == typeof(string) || base.CanConvertTo(context, destinationType);

        public override object? ConvertTo(ITypeDescriptorContext? context, System.Globalization.CultureInfo? culture, object? value, Type destinationType)
        {
            if (value is BrandShortName vo)
            {
                if (destinationType == typeof(string))
                    return vo.Value;
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
