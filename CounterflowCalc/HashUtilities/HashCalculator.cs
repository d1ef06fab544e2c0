/*
 * Computes an MD5 digest of a string's bytes in the system default encoding and returns the digest
 * as uppercase hexadecimal.
 */
using System.Text;


using System.Security.Cryptography;



namespace HashUtilities{
using System.Linq;
using System.Text;

internal class HashCalculator
{
internal string ComputeHash2 (string e){
byte[] data;using (var md5 = new MD5CryptoServiceProvider()) data = md5.ComputeHash(Encoding.Default.GetBytes(e));var result = data.Aggregate(string.Empty, (r, i) => r + i.ToString("X2"));return result;
}}}
