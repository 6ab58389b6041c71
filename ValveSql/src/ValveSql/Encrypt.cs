/*
 * Provides three separate encrypt/decrypt pairs, and each pair only reads what the other writes.
 * EncryptFile/DecryptFile run DES over a file, using the sKey text as both key and IV.
 * ReGEnc/RegDec turn UTF-8 strings into Base64 with Rijndael, using the key and IV that GetRM
 * builds. DESEncrypt/DESDecrypt do the same with DES and the two 8-byte fields. Failures in the
 * decrypt and string methods come back as null. EncryptFile closes its file and rethrows.
 */
using System;

using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace ValveSql
{
    public class Encrypt
    {
        /// <summary>
        /// Text key for the file methods. Code page 28591 (ISO-8859-1) turns each character into
        /// exactly one byte, and DES needs an 8-byte key and IV. So the value must be 8 characters
        /// in the range U+0000 to U+00FF, or assigning the provider's Key throws.
        /// </summary>
        protected string sKey = "CHANGEME";              //解密/加密 密钥

        /// <summary>
        /// 密钥值
        /// </summary>
        public string sKeyValue
        {
            get { return sKey; }
            // Nothing is checked here, so a key of the wrong length only fails when EncryptFile or
            // DecryptFile runs.
            set { sKey = value; }
        }

        /// <summary>
        /// 生成密钥
        /// </summary>
        public string GenerateKey()
        {
            // 生成密钥
            DESCryptoServiceProvider des = (DESCryptoServiceProvider)DES.Create();
            //每个字节对应一个字符(ISO-8859-1),加密/解密时按同样方式取回密钥
            return System.Text.Encoding.GetEncoding(28591).GetString(des.Key);
        }
        /// <summary>
        /// 加密文件方法
        /// </summary>
        /// <param name="strInput">要加密的字符串</param>
        /// <param name="sOutputFilename">要写入的文件</param>
        public void EncryptFile(string strInput, string sOutputFilename)
        {
            FileStream fsOut = null;
            try
            {
                if (File.Exists(sOutputFilename))
                {
                    File.Delete(sOutputFilename);
                }
                // FileMode.Create with write access gives an empty file for the encrypted bytes.
                fsOut = new FileStream(sOutputFilename, FileMode.Create, FileAccess.Write);
                DESCryptoServiceProvider cryDES = new DESCryptoServiceProvider();
                // Key and IV both come from sKey through code page 28591, and DecryptFile must
                // derive them the same way or decryption fails.
                cryDES.Key = Encoding.GetEncoding(28591).GetBytes(sKey);
                cryDES.IV = Encoding.GetEncoding(28591).GetBytes(sKey);
                ICryptoTransform desencrypt = cryDES.CreateEncryptor();
                // Bytes written to cryStream are encrypted on their way into fsOut.
                CryptoStream cryStream = new CryptoStream(fsOut, desencrypt, CryptoStreamMode.Write);
                //按UTF-8写入,与解密时StreamReader的默认编码一致
                byte[] bytes = Encoding.UTF8.GetBytes(strInput);
                cryStream.Write(bytes, 0, bytes.Length);
                // Closing the CryptoStream writes the final padded block, so it must come before
                // the file is closed. DES pads to a multiple of 8 bytes, so 10 UTF-8 bytes become
                // 16 in the file.
                cryStream.Close();
                fsOut.Close();
            }
            catch
            {
                //关闭文件,异常交给调用方
                if (fsOut != null) fsOut.Close();
                // A bare throw passes the original exception and stack trace on to the caller.
                throw;
            }
        }

        /// <summary>
        /// 解密文件方法
        /// </summary>
        /// <param name="sInputFilename">要解密的文件名称</param>
        public string DecryptFile(string sInputFilename)
        {
            System.IO.FileStream fsin = null;
            try
            {
                DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                //默认密钥向量
                fsin = new FileStream(sInputFilename,
                        System.IO.FileMode.Open,
                        System.IO.FileAccess.Read);
                // Uses the same sKey derivation as EncryptFile. A different key usually surfaces
                // as a padding error while reading, which lands in the catch.
                des.Key = Encoding.GetEncoding(28591).GetBytes(sKey);
                des.IV = Encoding.GetEncoding(28591).GetBytes(sKey);
                ICryptoTransform desdecrypt = des.CreateDecryptor();
                CryptoStream cryStreamDecypt = new CryptoStream(fsin, desdecrypt, CryptoStreamMode.Read);
                // StreamReader reads UTF-8 by default, which matches the bytes EncryptFile wrote.
                StreamReader reader = new StreamReader(cryStreamDecypt);
                string strResult = reader.ReadToEnd();
                // Disposing the CryptoStream also closes the FileStream underneath it.
                cryStreamDecypt.Dispose();
                return strResult;
            }
            catch
            {
                //关闭文件;返回null,与空内容区分
                if (fsin != null) fsin.Close();
                // A missing file, a bad key length and a wrong key all end here as null.
                return null;
            }
        }


        /// <summary>
        /// Builds a Rijndael instance with a 32-byte key and a 16-byte IV, keeping the default
        /// 128-bit block, CBC mode and PKCS7 padding. ReGEnc and RegDec each take a fresh instance
        /// with identical settings, which is what lets RegDec reverse ReGEnc.
        /// </summary>
        private static RijndaelManaged GetRM()
        {
            RijndaelManaged rDel = new RijndaelManaged();
            //64个16进制数,32字节,256位
            rDel.Key = new byte[]{
                0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
                0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
                0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
                0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
            };
            //32个16进制数，16字节，128位
            rDel.IV = new byte[]{
                0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
                0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
            };

            return rDel;
        }
        /// <summary>
        /// 加密
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public string ReGEnc(string data)
        {
            RijndaelManaged rDel = GetRM();
            try
            {
                //返回密文
                byte[] orgdata = System.Text.Encoding.UTF8.GetBytes(data);
                ICryptoTransform ict = rDel.CreateEncryptor();
                // PKCS7 always pads to the next 16-byte boundary. "hello" (5 bytes) becomes 16
                // bytes, or 24 Base64 characters, and a 16-byte input becomes 32 bytes.
                byte[] encrydata = ict.TransformFinalBlock(orgdata, 0, orgdata.Length);
                return Convert.ToBase64String(encrydata);
            }
            catch
            {
                // A null argument or any transform failure returns null instead of throwing.
                return null;
            }
        }

        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public string RegDec(string data)
        {
            RijndaelManaged rDel = GetRM();
            try
            {
                // 返回明文
                byte[] encrydata = Convert.FromBase64String(data);
                ICryptoTransform ict = rDel.CreateDecryptor();
                // Ciphertext made with other settings, or truncated, fails the padding check and
                // returns null through the catch.
                byte[] orgdata = ict.TransformFinalBlock(encrydata, 0, encrydata.Length);
                return System.Text.Encoding.UTF8.GetString(orgdata);

            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 8-byte IV and key used only by DESEncrypt and DESDecrypt, independent of sKey.
        /// </summary>
        private byte[] Iv64 = { 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0 };
        private byte[] byKey64 =
    	{
    		0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0
    	};
        /// <summary>
        /// DES解密
        /// </summary>
        /// <param name="strText"></param>
        /// <returns></returns>
        public string DESDecrypt(string strText)
        {
            // strText.Length is read outside the try, so a null argument throws
            // NullReferenceException to the caller instead of returning null. The array is
            // replaced by the decoded Base64 anyway.
            byte[] byEnc = new byte[strText.Length];
            try
            {
                DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
                byEnc = Convert.FromBase64String(strText);
                MemoryStream ms = new MemoryStream();
                CryptoStream cs = new CryptoStream(ms, cryptoProvider.CreateDecryptor(byKey64, Iv64), CryptoStreamMode.Write);
                cs.Write(byEnc, 0, byEnc.Length);
                // FlushFinalBlock checks and strips the padding, so it must run before ms.ToArray
                // reads the plaintext.
                cs.FlushFinalBlock();
                Encoding encoding = Encoding.UTF8;
                return encoding.GetString(ms.ToArray());

            }
            catch
            {
                return null;
            }

        }

        public string DESEncrypt(string strText)
        {
            try
            {
                DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
                byte[] byEnc = Encoding.UTF8.GetBytes(strText);
                MemoryStream ms = new MemoryStream();
                CryptoStream cs = new CryptoStream(ms, cryptoProvider.CreateEncryptor(byKey64, Iv64), CryptoStreamMode.Write);
                cs.Write(byEnc, 0, byEnc.Length);
                // Input is padded to a multiple of 8 bytes. "abc" becomes 8 bytes (12 Base64
                // characters), and an 8-byte input becomes 16.
                cs.FlushFinalBlock();
                return Convert.ToBase64String(ms.ToArray());
            }
            catch
            {
                return null;
            }
        }

    }
}
