// Stand-in for System.Core's ECDiffieHellmanCng, ECDiffieHellmanCngPublicKey and
// ECDiffieHellmanKeyDerivationFunction (Windows CNG), which Mono lacks: elliptic-curve Diffie-Hellman
// over NIST P-256 (P-<keySize>) through BouncyCastle, with only the members the program calls. The
// Hash derivation returns the hash (HashAlgorithm, SHA-256) of the shared secret, as CNG does.
// Declared in this namespace so that the program binds to these types rather than to the reference
// assembly's (warning CS0436).
using Org.BouncyCastle.Asn1.X9;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Agreement;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities;

namespace System.Security.Cryptography
{
    public enum ECDiffieHellmanKeyDerivationFunction
    {
        Hash
    }

    public class ECDiffieHellmanCng
    {
        private readonly AsymmetricCipherKeyPair keyPair;

        public ECDiffieHellmanCng(int keySize)
        {
            ECKeyPairGenerator generator = new ECKeyPairGenerator();
            generator.Init(new ECKeyGenerationParameters(new ECDomainParameters(ECNamedCurveTable.GetByName("P-" + keySize)), new SecureRandom()));
            keyPair = generator.GenerateKeyPair();
            PublicKey = new ECDiffieHellmanCngPublicKey((ECPublicKeyParameters)keyPair.Public);
        }

        public ECDiffieHellmanPublicKey PublicKey { get; }

        public ECDiffieHellmanKeyDerivationFunction KeyDerivationFunction { get; set; } = ECDiffieHellmanKeyDerivationFunction.Hash;

        public CngAlgorithm HashAlgorithm { get; set; } = CngAlgorithm.Sha256;

        public byte[] DeriveKeyMaterial(ECDiffieHellmanPublicKey otherPartyPublicKey)
        {
            ECDHBasicAgreement agreement = new ECDHBasicAgreement();
            agreement.Init(keyPair.Private);
            byte[] secret = BigIntegers.AsUnsignedByteArray(agreement.GetFieldSize(), agreement.CalculateAgreement(((ECDiffieHellmanCngPublicKey)otherPartyPublicKey).Key));
            using (System.Security.Cryptography.HashAlgorithm hash = System.Security.Cryptography.HashAlgorithm.Create(HashAlgorithm.Algorithm))
                return hash.ComputeHash(secret);
        }
    }

    public sealed class ECDiffieHellmanCngPublicKey : ECDiffieHellmanPublicKey
    {
        internal readonly ECPublicKeyParameters Key;

        internal ECDiffieHellmanCngPublicKey(ECPublicKeyParameters key) : base(key.Q.GetEncoded())
        {
            Key = key;
        }
    }
}
