/*
 * An int kept, and saved, only in an obfuscated text form: the value times an odd key (mod 2^32),
 * written in base 26 with the letters from 'b', lowest digit first, so 0 is "b". A text in another
 * form reads as 0.
 */
namespace Evlevio
{
    public struct EncryptedInt
    {
        private const string Digits = "bcdefghijklmnopqrstuvwxyza";
        private const uint Key = 0x9E3779B1;
        private const uint Inverse = 0x0E8B2F51;

        private string encryptedValue;

        public EncryptedInt(string encryptedValue)
        {
            this.encryptedValue = encryptedValue;
        }

        public string EncryptedValue
        {
            get { return encryptedValue ?? Encode(0); }
        }

        public int Value
        {
            get { return Decode(EncryptedValue); }
            set { encryptedValue = Encode(value); }
        }

        private static string Encode(int value)
        {
            uint n = unchecked((uint)value * Key);
            string text = string.Empty;
            do
            {
                text += Digits[(int)(n % 26)];
                n /= 26;
            }
            while (n > 0);
            return text;
        }

        private static int Decode(string text)
        {
            ulong n = 0;
            for (int i = text.Length - 1; i >= 0; i--)
            {
                int digit = Digits.IndexOf(text[i]);
                if (digit < 0 || n > uint.MaxValue)
                    return 0;
                n = n * 26 + (ulong)digit;
            }
            return n > uint.MaxValue ? 0 : unchecked((int)((uint)n * Inverse));
        }
    }
}
