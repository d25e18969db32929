// Stand-in for Mono.Android's Java.Security.MessageDigest: java.security.MessageDigest over .NET's IncrementalHash.
using System.Security.Cryptography;

namespace Java.Security
{
    public partial class MessageDigest : Java.Lang.Object
    {
        readonly IncrementalHash hash;
        protected MessageDigest(string algorithm)
        {
            var name = algorithm.Replace("-", "").ToUpperInvariant();
            hash = IncrementalHash.CreateHash(name == "MD5" ? HashAlgorithmName.MD5 : name == "SHA1" ? HashAlgorithmName.SHA1
                : name == "SHA256" ? HashAlgorithmName.SHA256 : name == "SHA512" ? HashAlgorithmName.SHA512
                : throw new Java.Lang.Exception("java.security.NoSuchAlgorithmException: " + algorithm));
        }

        public static MessageDigest GetInstance(string algorithm) => new MessageDigest(algorithm);
        public void Update(byte[] input) => hash.AppendData(input);
        public byte[] Digest() => hash.GetHashAndReset();
    }
}
