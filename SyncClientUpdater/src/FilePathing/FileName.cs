/*
 * Wraps a file name string as a Vogen value object, implicitly castable from string, that rejects
 * null, empty or white-space names and reports its extension.
 */
using System.IO;

using Vogen;


namespace SyncClientUpdater.FilePathing;

[ValueObject<string>(fromPrimitiveCasting: CastOperator.Implicit)]
partial struct FileName {

    /// <summary>
    /// Case-insensitive, as extensions are on Windows, so "SETUP.EXE" is executable too.
    /// </summary>
    public bool IsExecutable => string.Equals(Extension, ".exe", StringComparison.OrdinalIgnoreCase);
    /// <summary>
    /// A default struct holds no string, so null becomes empty, giving an empty extension and
    /// IsExecutable false.
    /// </summary>
    public string Extension => Path.GetExtension( _value ?? String.Empty );


    static Validation Validate (string value) {
        if (value == null) {
            return Validation.Invalid("File name cannot be null.");
        }
        if (value.Length == 0) {
            return Validation.Invalid("File name cannot be empty.");
        }
        // Catches names such as "   "; names with other characters plus padding pass.
        if (value.Trim().Length == 0) {
            return Validation.Invalid("File name cannot be white space.");
        }
        return Validation.Ok;
    }

}
