/*
 * Masks ints by XOR with one fixed key, so Decode(Encode(v)) returns v, and turns text into Base64
 * of its UTF-8 bytes.
 */
using System;
using System.Text;

namespace AssemblyCSharp
{
    public static class SecurityUtils
    {
        private const int Key = 0x5A17C3E9;

        public static int Encode(int value)
        {
            return value ^ Key;
        }

        public static int Decode(int value)
        {
            return value ^ Key;
        }

        public static string Encode64(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }
    }
}
