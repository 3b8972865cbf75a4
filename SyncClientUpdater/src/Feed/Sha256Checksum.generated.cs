using System.ComponentModel;
using System.Diagnostics;

namespace SyncClientUpdater.Feed
{
    [global::Vogen.Instance("Empty", "")]
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [global::System.CodeDom.Compiler.GeneratedCode("Vogen", "6.0.0.0")]
    [global::System.Text.Json.Serialization.JsonConverterAttribute(typeof(SyncClientUpdater.Feed.Sha256Checksum.Sha256ChecksumSystemTextJsonConverter))]
    [global::System.ComponentModel.TypeConverterAttribute(typeof(SyncClientUpdater.Feed.Sha256Checksum.Sha256ChecksumTypeConverter))]
    [global::System.Diagnostics.DebuggerTypeProxyAttribute(typeof(SyncClientUpdater.Feed.Sha256Checksum.Sha256ChecksumDebugView))]
    [global::System.Diagnostics.DebuggerDisplayAttribute("Underlying type: System.String, Value = { _value }")]
    partial struct Sha256Checksum : global::System.IEquatable<SyncClientUpdater.Feed.Sha256Checksum>, global::System.IEquatable<global::System.String>, global::System.IComparable<SyncClientUpdater.Feed.Sha256Checksum>, global::System.IComparable, global::System.IParsable<SyncClientUpdater.Feed.Sha256Checksum>
    {
        private readonly bool _isInitialized;
        private readonly global::System.String _value;

        static Vogen.Validation Validate(global::System.String value)
        {
            // Null is rejected first so the regex never receives a null input.
            if (value == null)
            {
                return global::Vogen.Validation.Invalid($"Sha256Checksum value must not be null.");
            }
            // The pattern requires exactly 64 characters, each 0-9, a-f or A-F. A SHA-256 digest
            // is 32 bytes, written as two hex digits per byte: 32 × 2 = 64. Only the shape is
            // checked; nothing ties the text to any content.
            if (!Sha256HashLookAlikeRegex().IsMatch(value))
            {
                return global::Vogen.Validation.Invalid($"Sha256Checksum '{value}' does not look like a SHA256 hash.");
            }
            return global::Vogen.Validation.Ok;
        }

        [global::System.Text.RegularExpressions.GeneratedRegex(@"^[A-Fa-f0-9]{64}\z")]
        private static partial global::System.Text.RegularExpressions.Regex Sha256HashLookAlikeRegex();

        /// <summary>
        /// The underlying primitive value.
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// Thrown if an attempt is made to access this property before the
        /// value object has been initialized with a valid value.
        /// </exception>
#pragma warning disable CS8602
        public readonly global::System.String Value
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
            [DebuggerStepThrough]
            get
            {
                // Every public read of the wrapped string passes through this guard. ToString and
                // the debug view must not throw, so they read _value directly instead.
                EnsureInitialized();
                return _value;
            }
        }
#pragma warning restore CS8602

        /// <summary>
        /// Creates an empty instance of this value object. The underlying value
        /// is set to <see langword="null" />.
        /// </summary>
        /// <remarks>
        /// If your underlying type is a <see langword="struct" />, accessing the <see cref="Value"/> property
        /// will throw <see cref="InvalidOperationException"/>.
        /// If your underlying type is a <see langword="reference" /> type, accessing the <see cref="Value"/> property
        /// will return <see langword="null" />.
        /// </remarks>
        /// <exception cref="InvalidOperationException">
        /// Thrown if an attempt is made to access the underlying value before this instance has been initialized.
        /// </exception>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerStepThrough]
        public Sha256Checksum()
        {
            // This constructor and default(Sha256Checksum) both leave the instance uninitialized.
            // On such an instance, Value, GetHashCode, CompareTo, comparison with a string and
            // JSON writing throw. ToString and equality against another Sha256Checksum do not
            // throw.
            _isInitialized = false;
            _value = default;
        }

        [DebuggerStepThrough]
        private Sha256Checksum(global::System.String value)
        {
            // This constructor does no validation, so every caller checks the value first. The one
            // exception is the static Empty field, which wraps "" without ever passing Validate.
            // Setting _isInitialized is what lets Value, hashing, comparison and JSON writing work
            // on the instance.
            _value = value;
            _isInitialized = true;
        }


        /// <summary>
        /// Returns a new instance of <see cref="Sha256Checksum"/>.
        /// </summary>
        /// <param name="value">The underlying value.</param>
        /// <exception cref="VogenException">
        /// Thrown if the value fails the validation when <c>Validation = Exception</c> is specified,
        /// or the default which is <c>Validation = Exception</c>.
        /// </exception>
        /// <returns></returns>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public static SyncClientUpdater.Feed.Sha256Checksum From(global::System.String value)
        {
            var validationResult = Validate(value);
            // Any failure throws a ValueObjectValidationException carrying the message from
            // Validate. From("") throws as well, so the Empty instance can't be produced through
            // From or the explicit conversion.
            if (validationResult != global::Vogen.Validation.Ok)
            {
                SyncClientUpdater.Feed.Sha256Checksum.ThrowHelper.ThrowWhenValidationFails(validationResult);
            }

            return new SyncClientUpdater.Feed.Sha256Checksum(value);
        }

        /// <summary>
        /// Attempts to create an instance of this value object.
        /// </summary>
        /// <param name="value">The primitive value to be wrapped.</param>
        /// <param name="vo">The created value.</param>
        /// <returns><c>true</c> if the instance could be created.</returns>
        /// <remarks>
        /// Validation will be performed if there's a <c>Validate</c> method present.
        /// If validation fails then <c>result</c> will be <c>false</c>.
        /// Validation can also be skipped during instance creation if the <c>VogenSkipValidationConstructor</c>
        /// feature is specified.
        /// </remarks>
        public static bool TryFrom([global::System.Diagnostics.CodeAnalysis.NotNullWhenAttribute(true)] global::System.String? value, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhenAttribute(false)] out SyncClientUpdater.Feed.Sha256Checksum vo)
        {
            // Null returns false here without reaching Validate. The outcome is the same as
            // Validate's, because Validate also rejects null.
            if (value == null)
            {
                vo = default!;
                return false;
            }

            if (Validate(value) != global::Vogen.Validation.Ok)
            {
                vo = default!;
                return false;
            }

            vo = new SyncClientUpdater.Feed.Sha256Checksum(value);
            return true;
        }

        /// <summary>
        /// Attempts to create an instance of this value object.
        /// </summary>
        /// <param name="value">The primitive value to be wrapped.</param>
        /// <returns></returns>
        /// <remarks>
        /// Validation will be performed if there's a <c>Validate</c> method present.
        /// If the validation fails, then an error is returned.
        /// Validation can also be skipped during instance creation if the <c>VogenSkipValidationConstructor</c>
        /// feature is specified.
        /// </remarks>
        public static global::Vogen.ValueObjectOrError<SyncClientUpdater.Feed.Sha256Checksum> TryFrom(global::System.String? value)
        {
            if (value == null)
            {
                // This message differs from Validate's null message, so callers reading the error
                // see this text rather than the validation text.
                return new global::Vogen.ValueObjectOrError<SyncClientUpdater.Feed.Sha256Checksum>(global::Vogen.Validation.Invalid("The value provided was null"));
            }

            var validationError = Validate(value);

            return validationError == global::Vogen.Validation.Ok
                ? new global::Vogen.ValueObjectOrError<SyncClientUpdater.Feed.Sha256Checksum>(new SyncClientUpdater.Feed.Sha256Checksum(value))
                : new global::Vogen.ValueObjectOrError<SyncClientUpdater.Feed.Sha256Checksum>(validationError);
        }

        /// <summary>
        /// Returns whether the value object has been initialized. <br />
        /// If this value is <see langword="false" /> then any attempt to access <see cref="Value"/>
        /// (e.g. via <see cref="ToString"/>, <see cref="GetHashCode"/>, comparison, and so on)
        /// will cause a <see cref="InvalidOperationException"/> to be thrown.<br />
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public readonly bool IsInitialized() => _isInitialized;

        /// <summary>
        /// A method to convert an underlying value into its <c>Vogen</c> type.
        /// Equivalent to calling <c>From</c> - this exists to allow a convenient call-site syntax.
        /// </summary>
        /// <param name="value">The value to convert into its typed counterpart</param>
        /// <returns>The typed counterpart to the value</returns>
        /// <exception cref="VogenException">
        /// Thrown if the value fails the validation when <c>Validation = Exception</c> is specified,
        /// or the default which is <c>Validation = Exception</c>.
        /// </exception>
        public static explicit operator SyncClientUpdater.Feed.Sha256Checksum(global::System.String value) => From(value);

        /// <summary>
        /// A method to convert a typed value into its primitive counterpart
        /// </summary>
        /// <param name="value">The value convert into its primitive counterpart</param>
        /// <returns>The primitive counterpart to the value</returns>
        /// <exception cref="InvalidOperationException">
        /// Thrown if an attempt is made to access the underlying value before this instance has been initialized.
        /// </exception>
        public static explicit operator global::System.String(SyncClientUpdater.Feed.Sha256Checksum value) => value.Value;

        private static SyncClientUpdater.Feed.Sha256Checksum __Deserialize(global::System.String value)
        {
            // An empty string maps to the shared Empty instance before validation runs, because ""
            // can never match the 64-digit pattern. Only the JSON converter and the type converter
            // come through here, so only they accept "". From, TryFrom, TryParse and Parse all
            // reject it. A null string fails this comparison, and Validate then rejects it with a
            // ValueObjectValidationException.
            if (value == SyncClientUpdater.Feed.Sha256Checksum.Empty.Value)
            {
                return Empty;
            }

            var validationResult = SyncClientUpdater.Feed.Sha256Checksum.Validate(value);
            if (validationResult != global::Vogen.Validation.Ok)
            {
                SyncClientUpdater.Feed.Sha256Checksum.ThrowHelper.ThrowWhenValidationFails(validationResult);
            }

            return new SyncClientUpdater.Feed.Sha256Checksum(value);
        }

        /// <summary>
        /// An optimized method for determining equality.
        /// </summary>
        /// <remarks>
        /// It does not need to unbox the object, call <c>GetHashCode</c>, or <c>ToString</c>.
        /// </remarks>
        public readonly bool Equals(SyncClientUpdater.Feed.Sha256Checksum other)
        {
            // An instance from default or the parameterless constructor is never equal to
            // anything, not even another uninitialized one. So default == default is false and
            // default != default is true.
            if (!IsInitialized() || !other.IsInitialized()) return false;
            
            // Equality is ordinal and case-sensitive. The lowercase and uppercase spellings of the
            // same digest are therefore different values and different dictionary keys.
            return global::System.Collections.Generic.EqualityComparer<global::System.String>.Default.Equals(Value, other.Value);
        }

        /// <summary>
        /// An optimized method for determining equality.
        /// </summary>
        /// <remarks>
        /// It does not need to unbox the object, call <c>GetHashCode</c>, or <c>ToString</c>.
        /// </remarks>
        public bool Equals(SyncClientUpdater.Feed.Sha256Checksum other, global::System.Collections.Generic.IEqualityComparer<SyncClientUpdater.Feed.Sha256Checksum> comparer) => comparer.Equals(this, other);

        /// <summary>
        /// Allows to compare equality against primitives.
        /// </summary>
        public readonly bool Equals(global::System.String primitive)
        {
            // Throws when this instance is uninitialized, and returns false for a null primitive.
            return Value.Equals(primitive);
        }

        /// <summary>
        /// Allows to compare equality against primitives.
        /// </summary>
        public readonly bool Equals(global::System.String primitive, global::System.StringComparer comparer) => comparer.Equals(Value, primitive);

        /// <summary>
        /// Compares equality against objects
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override readonly bool Equals(object obj) => obj is SyncClientUpdater.Feed.Sha256Checksum && Equals((SyncClientUpdater.Feed.Sha256Checksum)obj);

        /// <summary>
        /// Delegates to Equals, so the rule that uninitialized instances are never equal holds for
        /// == and != too.
        /// </summary>
        public static bool operator ==(SyncClientUpdater.Feed.Sha256Checksum left, SyncClientUpdater.Feed.Sha256Checksum right) => left.Equals(right);

        public static bool operator !=(SyncClientUpdater.Feed.Sha256Checksum left, SyncClientUpdater.Feed.Sha256Checksum right) => !(left == right);

        /// <summary>
        /// Comparing with a string reads Value, so an uninitialized checksum throws instead of
        /// returning false. A null string compares as unequal. The comparison is ordinal and
        /// case-sensitive.
        /// </summary>
        public static bool operator ==(SyncClientUpdater.Feed.Sha256Checksum left, global::System.String right) => left.Value.Equals(right);

        public static bool operator ==(global::System.String left, SyncClientUpdater.Feed.Sha256Checksum right) => right.Value.Equals(left);

        public static bool operator !=(global::System.String left, SyncClientUpdater.Feed.Sha256Checksum right) => !(left == right);

        public static bool operator !=(SyncClientUpdater.Feed.Sha256Checksum left, global::System.String right) => !(left == right);
        /// <summary>
        /// Ordering uses string.CompareTo, which is culture-sensitive, unlike the ordinal equality
        /// above. Reading Value on either side throws a ValueObjectValidationException when that
        /// side is uninitialized.
        /// </summary>
        public int CompareTo(SyncClientUpdater.Feed.Sha256Checksum other) => Value.CompareTo(other.Value);

        public int CompareTo(object other)
        {
            // A null object sorts before every checksum, so a non-null instance compares as
            // greater. Any object that is not a Sha256Checksum throws ArgumentException.
            if (other is null)
            {
                return 1;
            }

            if (other is SyncClientUpdater.Feed.Sha256Checksum)
            {
                var casted = (SyncClientUpdater.Feed.Sha256Checksum)other;
                return CompareTo(casted);
            }

            SyncClientUpdater.Feed.Sha256Checksum.ThrowHelper.ThrowArgumentException($"Cannot compare to object as it is not of type Sha256Checksum", nameof(other));
            return 0; // just to satisfy the compiler - this line will never be hit.
        }

        /// <summary>Tries to convert the string representation of a number to its typed-value equivalent.</summary>
        /// <param name="s">A string that contains a number to convert.</param>
        /// <param name="provider">An object that supplies culture-specific parsing information about s.</param>
        /// <param name="result">When this method returns, contains the typed-value equivalent of the number that is contained in s, if the conversion succeeded, or zero if the conversion failed. The conversion fails if the s parameter is null, is not a valid typed-value, or represents a number that is out of range. This parameter is passed uninitialized.</param>
        /// <returns>true if s was converted successfully; otherwise, false.</returns>
        /// <remarks>Required for <see cref="IParsable{TSelf}"/> interface.</remarks>
        public static bool TryParse([global::System.Diagnostics.CodeAnalysis.NotNullWhenAttribute(true)] global::System.String s, global::System.IFormatProvider provider, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhenAttribute(false)] out SyncClientUpdater.Feed.Sha256Checksum result)
        {
            if (s is null)
            {
                result = default;
                return false;
            }

           

            // The format provider plays no part. Text is accepted only if it matches the hex
            // pattern, so "" returns false even though the Empty instance exists.
            var validationResult = Validate(s);
            if (validationResult != global::Vogen.Validation.Ok)
            {
                result = default;
                return false;
            }

            result = new SyncClientUpdater.Feed.Sha256Checksum(s);
            return true;
        }

        /// <summary>Converts the string representation of a number to its typed-value equivalent.</summary>
        /// <param name="s">A string that contains a number to convert.</param>
        /// <param name="provider">An object that supplies culture-specific parsing information about s.</param>
        /// <returns>The typed-value equivalent of the number contained in s.</returns>
        /// <remarks>Required for <see cref="IParsable{TSelf}"/> interface.</remarks>
        public static SyncClientUpdater.Feed.Sha256Checksum Parse(global::System.String s, global::System.IFormatProvider provider) => Sha256Checksum.From(s);

        /// <summary>
        /// A hash code is required because this is used in a dictionary as the Key, or stored in a hashset
        /// </summary>
        public override readonly int GetHashCode() => global::System.Collections.Generic.EqualityComparer<global::System.String>.Default.GetHashCode(Value);

        /// <summary>
        /// Returns the string representation of the underlying value.
        /// </summary>
        /// <returns>If the underlying type is non-nullable or the value has been created via <c>From</c>, then the underlying
        /// value must be non-null and therefore this method will not return null.
        /// If the value object was created via <c>TryFrom</c> and validation failed <b>and</b> a non-nullable <c>From</c>
        /// function is in use and returns <c>null</c> then this method will return null.
        /// </returns>
        public override global::System.String ToString()
        {
            // A marker is returned instead of throwing, so logging or string interpolation of an
            // uninitialized instance still works.
            if (!IsInitialized())
            {
                return "[UNINITIALIZED]";
            }

            return _value.ToString() ?? "";
        }

        /// <summary>
        /// Returns the string representation of the underlying value.
        /// </summary>
        /// <param name="provider">The format provider.</param>
        /// <returns></returns>
        public global::System.String ToString(global::System.IFormatProvider provider)
        {
            if (!IsInitialized())
            {
                return "[UNINITIALIZED]";
            }

            return _value.ToString(provider) ?? "";
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        private readonly void EnsureInitialized()
        {
            if (!IsInitialized())
            {
                SyncClientUpdater.Feed.Sha256Checksum.ThrowHelper.ThrowWhenNotInitialized();
            }
        }

        /// <summary>
        /// A value object representing an empty <see cref="Sha256Checksum"/> that has passed validation.
        /// For a comparison: strings cannot be <see langword="null"/>, and must instead be empty, and so this
        /// provides an empty instance of a <see cref="Sha256Checksum"/>.
        /// </summary>
        public static readonly SyncClientUpdater.Feed.Sha256Checksum Empty = new SyncClientUpdater.Feed.Sha256Checksum("");

        /// <summary>
        /// Handles both plain values and dictionary keys. Reading goes through __Deserialize, so ""
        /// becomes Empty and any other text that fails the pattern throws a
        /// ValueObjectValidationException. Writing reads Value, so serializing an uninitialized
        /// instance throws, while Empty writes "".
        /// </summary>
        public class Sha256ChecksumSystemTextJsonConverter : global::System.Text.Json.Serialization.JsonConverter<SyncClientUpdater.Feed.Sha256Checksum>
        {
            /// <summary>
            ///  Reads and converts the JSON to type <typeparamref name="Sha256Checksum" />.
            /// </summary>
            /// <param name="reader">The reader.</param>
            /// <param name="typeToConvert">The type to convert.</param>
            /// <param name="options">An object that specifies serialization options to use.</param>
            /// <exception cref="VogenException">Thrown if the JSON value is <see langword="null"/>.</exception>
            /// <returns></returns>
            public override SyncClientUpdater.Feed.Sha256Checksum Read(ref global::System.Text.Json.Utf8JsonReader reader, global::System.Type typeToConvert, global::System.Text.Json.JsonSerializerOptions options)
              => SyncClientUpdater.Feed.Sha256Checksum.__Deserialize(reader.GetString());

            /// <summary>
            ///  Writes a specified value as JSON.
            /// </summary>
            /// <param name="writer">The writer to write to.</param>
            /// <param name="value">The value to convert to JSON.</param>
            /// <param name="options">An object that specifies serialization options to use.</param>
            public override void Write(global::System.Text.Json.Utf8JsonWriter writer, SyncClientUpdater.Feed.Sha256Checksum value, global::System.Text.Json.JsonSerializerOptions options)
                => writer.WriteStringValue(value.Value);

            /// <summary>
            ///  Reads a dictionary key from a JSON property name.
            /// </summary>
            /// <param name="reader">The reader.</param>
            /// <param name="typeToConvert">The type to convert.</param>
            /// <param name="options">An object that specifies serialization options to use.</param>
            /// <exception cref="VogenException">Thrown if the JSON value is <see langword="null"/>.</exception>
            /// <returns>The converted value.</returns>
            public override SyncClientUpdater.Feed.Sha256Checksum ReadAsPropertyName(ref global::System.Text.Json.Utf8JsonReader reader, global::System.Type typeToConvert, global::System.Text.Json.JsonSerializerOptions options)
                => SyncClientUpdater.Feed.Sha256Checksum.__Deserialize(reader.GetString());

            /// <summary>
            ///  Writes a dictionary key as a JSON property name.
            /// </summary>
            /// <param name="writer">The writer to write to.</param>
            /// <param name="value">The value to convert to JSON.</param>
            /// <param name="options">An object that specifies serialization options to use.</param>
            public override void WriteAsPropertyName(global::System.Text.Json.Utf8JsonWriter writer, SyncClientUpdater.Feed.Sha256Checksum value, global::System.Text.Json.JsonSerializerOptions options)
                => writer.WritePropertyName(value.Value);
        }

        /// <summary>
        /// Converting from a string uses the same path as JSON reading: "" becomes Empty, and
        /// invalid text throws rather than producing null. Any source type other than string goes
        /// to the base TypeConverter.
        /// </summary>
        private class Sha256ChecksumTypeConverter : global::System.ComponentModel.TypeConverter
        {
            public override global::System.Boolean CanConvertFrom(global::System.ComponentModel.ITypeDescriptorContext? context, global::System.Type sourceType) =>
                sourceType == typeof(global::System.String) || base.CanConvertFrom(context, sourceType);

            public override global::System.Object? ConvertFrom(global::System.ComponentModel.ITypeDescriptorContext? context, global::System.Globalization.CultureInfo? culture, global::System.Object? value)
            {
                if (value is global::System.String s)
                {
                    return global::SyncClientUpdater.Feed.Sha256Checksum.__Deserialize(s);
                }

                return base.ConvertFrom(context, culture, value);
            }

            public override global::System.Boolean CanConvertTo(global::System.ComponentModel.ITypeDescriptorContext? context, global::System.Type sourceType) =>
                sourceType == typeof(global::System.String) || base.CanConvertTo(context, sourceType);

            public override global::System.Object? ConvertTo(global::System.ComponentModel.ITypeDescriptorContext? context, global::System.Globalization.CultureInfo? culture, global::System.Object? value, global::System.Type destinationType)
            {
                // Only a Sha256Checksum converted to string is handled here. Reading Value throws
                // for an uninitialized instance. Every other value or destination type falls
                // through to the base converter.
                if (value is global::SyncClientUpdater.Feed.Sha256Checksum s)
                {
                    if (destinationType == typeof(global::System.String))
                    {
                        return s.Value;
                    }
                }

                return base.ConvertTo(context, culture, value, destinationType);
            }
        }

        internal sealed class Sha256ChecksumDebugView
        {
            private readonly SyncClientUpdater.Feed.Sha256Checksum _t;

            private Sha256ChecksumDebugView(SyncClientUpdater.Feed.Sha256Checksum t)
            {
                _t = t;
            }

            public bool IsInitialized => _t.IsInitialized();

            public string UnderlyingType => "System.String";

            /// <summary>
            /// Reads _value directly because Value would throw inside the debugger for an
            /// uninitialized instance.
            /// </summary>
            public string Value => _t.IsInitialized() ? _t._value.ToString() : "[not initialized]";

            public string Conversions => "Default";
        }

        private static class ThrowHelper
        {
            [global::System.Diagnostics.CodeAnalysis.DoesNotReturnAttribute]
            internal static void ThrowInvalidOperationException(global::System.String message)
            {
                throw new global::System.InvalidOperationException(message);
            }

            [global::System.Diagnostics.CodeAnalysis.DoesNotReturnAttribute]
            internal static void ThrowArgumentException(global::System.String message, global::System.String arg)
            {
                throw new global::System.ArgumentException(message, arg);
            }

            [global::System.Diagnostics.CodeAnalysis.DoesNotReturnAttribute]
            internal static void ThrowWhenCreatedWithNull()
            {
                throw new global::Vogen.ValueObjectValidationException("Cannot create a value object with null.");
            }

            [global::System.Diagnostics.CodeAnalysis.DoesNotReturnAttribute]
            internal static void ThrowWhenNotInitialized()
            {
                throw new global::Vogen.ValueObjectValidationException("Use of uninitialized Value Object.");
            }

            [global::System.Diagnostics.CodeAnalysis.DoesNotReturnAttribute]
            internal static void ThrowWhenNotInitialized(global::System.Diagnostics.StackTrace stackTrace)
            {
                throw new global::Vogen.ValueObjectValidationException("Use of uninitialized Value Object at: " + stackTrace?.ToString());
            }

            [global::System.Diagnostics.CodeAnalysis.DoesNotReturnAttribute]
            internal static void ThrowWhenValidationFails(global::Vogen.Validation validation)
            {
                var ex = new global::Vogen.ValueObjectValidationException(validation.ErrorMessage);
                // Copies any extra data from the validation result onto the exception's Data, so
                // callers can inspect it after catching.
                if (validation.Data is not null)
                {
                    foreach (var kvp in validation.Data)
                    {
                        ex.Data[kvp.Key] = kvp.Value;
                    }
                }
       
                throw ex;
            }
        }
    }
}
