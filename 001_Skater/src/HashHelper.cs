/*
 * Computes a 32-bit FNV-1a hash of a string's UTF-16 code units, returning 0 for null.
 */
using System.Runtime.CompilerServices;

internal sealed class HashHelper
{
  internal static uint ComputeStringHash(string s)
  {
    uint num1 = 0U;
    if (s != null)
    {
      uint num2 = 2166136261;
      for (int index = 0; index < s.Length; ++index)
        num2 = ((uint) s[index] ^ num2) * 16777619U;
      num1 = num2;
    }
    return num1;
  }
}
