// Stand-in for Mono.Android's Java.Security.MessageDigest: the digest Glide transformations feed
// their cache key to (Update only; the stand-in's Glide reads no key back).
using System.Security.Cryptography;

namespace Java.Security
{
    public partial class MessageDigest : Java.Lang.Object
    {
        readonly IncrementalHash hash = IncrementalHash.CreateHash(HashAlgorithmName.SHA256);

        public void Update(byte[] input) => hash.AppendData(input);
    }
}
