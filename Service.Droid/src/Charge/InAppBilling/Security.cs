namespace Service.Droid.Charge.InAppBilling
{
    using System;
    using System.Security.Cryptography;
    using System.Text;

    /// <summary>
    /// Signature check of Play's purchase data.
    /// </summary>
    public static class Security
    {
        /// <summary>
        /// True only when signature (base64) is an RSA SHA1 signature of signedData made with the
        /// key whose public half is publicKey (base64 X.509 SubjectPublicKeyInfo). A key or
        /// signature that cannot be read refuses the purchase.
        /// </summary>
        public static bool VerifyPurchase(string publicKey, string signedData, string signature)
        {
            if (string.IsNullOrEmpty(publicKey) || string.IsNullOrEmpty(signedData) || string.IsNullOrEmpty(signature))
            {
                return false;
            }

            try
            {
                using (var rsa = RSA.Create())
                {
                    rsa.ImportSubjectPublicKeyInfo(Convert.FromBase64String(publicKey), out _);
                    return rsa.VerifyData(Encoding.UTF8.GetBytes(signedData), Convert.FromBase64String(signature), HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1);
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
