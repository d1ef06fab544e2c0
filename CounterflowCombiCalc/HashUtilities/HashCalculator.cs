/*
 * Hashes a string with MD5 after encoding it with Encoding.Default, then joins the 16 digest
 * bytes, each formatted with a format string supplied by a helper call, into one string.
 */
namespace HashUtilities {
    using System;
    using System.Linq;
    using System.Text;
    using System.Security.Cryptography;
    
    internal class HashCalculator {
        
        internal string ComputeHash2(string text) {
            var hash = new MD5CryptoServiceProvider().ComputeHash(Encoding.Default.GetBytes(text));
            var result = String.Empty;
            return hash.Aggregate(result, ((current, b) => current + b.ToString(NativeHelpers.NativeInterop.BNlXaJrNBq(2914))));
        }
    }
}
