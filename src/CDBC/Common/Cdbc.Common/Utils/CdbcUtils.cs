/*
 * Converts objects to and from byte payloads and creates and checks time-based one-time passwords.
 * SerializerBytes runs binary serialization, then optional Deflate compression, then optional AES
 * encryption. DeserializerBytes undoes these steps in reverse order and only resolves types that
 * CommunicatorBinder admits. Both ends must agree on the compress and encrypt flags and on the key
 * and IV; CreateIV derives an IV from a key and a seed string. The OTP overloads that take a
 * string build their key through GetAesKeyFromString, so creation and verification only agree when
 * both ends read the same configuration.
 */
using System;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Xml.Serialization;
using OtpNet;
using System.Security.Cryptography;
using System.Text;

namespace Cdbc.Common.Utils
{
    /// <summary>
    /// 供全局使用的工具类
    /// </summary>
    public static class CdbcUtils
    {
        /// <summary>
        /// AES加密块大小
        /// </summary>
        static int EncryptBlockSize = 128;
        /// <summary>
        /// AES加密的Key大小
        /// </summary>
        static int EncryptKeySize = 128;
        /// <summary>
        /// AES加密模式
        /// </summary>
        static CipherMode EncryptMode = CipherMode.CBC;
        /// <summary>
        /// AES密码填充模式
        /// </summary>
        static PaddingMode EncryptPadding = PaddingMode.PKCS7;
        /// <summary>
        /// 共享密钥长度
        /// </summary>
        static int PskLength = 16;
        /// <summary>
        /// 一次性密码OTP步长
        /// </summary>
        static int OneTimePasswordStep = 30;
        /// <summary>
        /// 一次性密码OTP长度
        /// </summary>
        static int OneTimePasswordSize = 8;

        /// <summary>
        /// 创建一次性密码
        /// </summary>
        /// <param name="secretKeyStr">加密密钥，utf8，由服务端根据用户id转换生成</param>
        /// <param name="timestamp">authorization时间</param>
        /// <returns>一次性密码OTP</returns>
        public static string CreateOneTimePassword(string secretKeyStr, DateTime timestamp)
        {
            // The string becomes a 16-byte key the same way as in the string overloads of
            // VerifyOneTimePassword, so a code created here verifies there with the same string.
            return CreateOneTimePassword(GetAesKeyFromString(secretKeyStr), timestamp);
        }

        /// <summary>
        /// 创建一次性密码
        /// </summary>
        /// <param name="secretKey">加密密钥，由服务端根据用户id转换生成</param>
        /// <param name="timestamp">authorization时间</param>
        /// <returns>一次性密码OTP</returns>
        public static string CreateOneTimePassword(byte[] secretKey, DateTime timestamp)
        {
            // Uses SHA-1, 30-second steps and 8 digits, the same parameters as in the verifier; if
            // the two differ, no code matches.
            var totp = new Totp(secretKey, OneTimePasswordStep, OtpHashMode.Sha1, OneTimePasswordSize);
            // The result depends only on the 30-second step that contains timestamp, so two calls
            // within one step return the same code.
            return totp.ComputeTotp(timestamp);
        }

        /// <summary>
        /// 校验一次性密码
        /// </summary>
        /// <param name="secretKeyStr">加密密钥，由服务端根据用户id转换生成</param>
        /// <param name="timestamp">authorization时间</param>
        /// <param name="password">一次性密码OTP</param>
        public static bool VerifyOneTimePassword(string secretKeyStr, DateTime timestamp, string password, ref string errMsg)
        {
            return VerifyOneTimePassword(GetAesKeyFromString(secretKeyStr), timestamp, password, ref errMsg);
        }

        /// <summary>
        /// 校验一次性密码
        /// </summary>
        /// <param name="secretKeyStr">加密密钥，由服务端根据用户id转换生成</param>
        /// <param name="timestamp">authorization时间</param>
        /// <param name="password">一次性密码OTP</param>
        public static bool VerifyOneTimePassword(string secretKeyStr, DateTime timestamp, string password)
        {
            // The error text is collected and then dropped, so callers of this overload only see
            // true or false.
            var errMsg = string.Empty;

            return VerifyOneTimePassword(GetAesKeyFromString(secretKeyStr), timestamp, password, ref errMsg);
        }

        /// <summary>
        /// 校验一次性密码
        /// </summary>
        /// <param name="secretKey">加密密钥，由服务端根据用户id转换生成</param>
        /// <param name="timestamp">authorization时间</param>
        /// <param name="password">一次性密码OTP</param>
        public static bool VerifyOneTimePassword(byte[] secretKey, DateTime timestamp, string password, ref string errMsg)
        {
            try
            {
                var totp = new Totp(secretKey, OneTimePasswordStep, OtpHashMode.Sha1, OneTimePasswordSize);

                // A window of (1,1) accepts the previous, current and next step. For example, a
                // timestamp 95 seconds after the Unix epoch falls in step 3 (95 / 30), so codes
                // from steps 2, 3 and 4 pass, which tolerates one step of clock drift either way.
                var window = new VerificationWindow(1, 1);

                return totp.VerifyTotp(timestamp, password, out _, window);
            }
            catch (Exception ex)
            {
                // Any exception from building or checking the TOTP becomes false, with its message
                // in errMsg, instead of reaching the caller.
                errMsg = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// 反序列化XML字符串
        /// </summary>
        public static T Deserialize<T>(this string toDeserialize)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));

            StringReader textReader = new StringReader(toDeserialize);

            // Throws InvalidOperationException when the XML root does not match what XmlSerializer
            // expects for T.
            return (T)xmlSerializer.Deserialize(textReader);
        }

        /// <summary>
        /// 将给定类转换成字节流
        /// </summary>
        /// <param name="obj">传入一个类</param>
        /// <returns>返回二进制数据</returns>
        public static byte[] SerializerBytes(this object obj)
        {
            // Neither compression nor encryption is applied, so the null key and IV are never
            // used.
            return SerializerBytes(obj, false, false, null, null);
        }

        /// <summary>
        /// 将给定类转换成字节流
        /// </summary>
        /// <param name="obj">传入一个类</param>
        /// <returns>返回二进制数据</returns>
        public static byte[] SerializerBytes(this object obj, bool compress, bool encrypt, byte[] AesKey, byte[] AesIV)
        {
            byte[] result;

            using (MemoryStream stream = new MemoryStream())
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

                // obj and every object it references must be marked [Serializable], as the
                // communicator classes are; otherwise Serialize throws SerializationException.
                bf.Serialize(stream, obj);

                result = stream.ToArray();
            }

            // Compression comes before encryption, and DeserializerBytes reverses the two, so
            // neither end can change this order alone.
            if (compress)
                result = Compress(result);

            if (encrypt)
                result = Encrypt(result, AesKey, AesIV);

            return result;
        }

        /// <summary>
        /// 将二进制数据反序列化为类
        /// </summary>
        public static T DeserializerBytes<T>(this byte[] src)
        {
            return DeserializerBytes<T>(src, false, false, null, null);
        }

        /// <summary>
        /// 将二进制数据反序列化为类
        /// </summary>
        public static T DeserializerBytes<T>(this byte[] src, bool decompress, bool decrypt, byte[] AesKey, byte[] AesIV)
        {
            T result;

            byte[] srcTemp;

            // Decryption comes first because encryption was the sender's last step; flags that
            // differ from the sender's make decryption, decompression or deserialization fail.
            if (decrypt)
                srcTemp = Decrypt(src, AesKey, AesIV);
            else
                srcTemp = src;

            if (decompress)
                srcTemp = DeCompress(srcTemp);

            using (MemoryStream stream = new MemoryStream(srcTemp))
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

                // The binder is asked about every type name in the stream, so a type outside its
                // set throws SerializationException before any object of that type is built.
                bf.Binder = new CommunicatorBinder();

                // The cast throws InvalidCastException when the root object is not a T.
                result = (T)bf.Deserialize(stream);
            }

            return result;
        }

        /// <summary>
        /// 将传入参数转换成Exception
        /// </summary>
        public static Exception DeserializerException(this byte[] src, bool decompress, bool decrypt, byte[] AesKey, byte[] AesIV)
        {
            string error = "";

            try
            {
                error = DeserializerBytes<string>(src, decompress, decrypt, AesKey, AesIV);
            }
            catch
            {
                // If the read with flags fails for any reason, the bytes are read again as plain
                // serialization, so an unencrypted, uncompressed error string is still understood;
                // a failure here reaches the caller.
                error = DeserializerBytes<string>(src, false, false, null, null);
            }

            // Only the text survives; the result is always a plain Exception, whatever the
            // sender's exception type was.
            return new Exception(error);
        }

        /// <summary>
        /// 创建AES加密IV
        /// </summary>
        public static byte[] CreateIV(byte[] AesKey, string seed)
        {
            byte[] result;

            // A null key or an empty seed gives a zero-length array instead of a 16-byte IV.
            if (AesKey == null || string.IsNullOrEmpty(seed))
            {
                return new byte[0];
            }
            else
            {
                byte[] seedByte = Encoding.UTF8.GetBytes(seed);

                HMACSHA1 hmac = new HMACSHA1(AesKey);

                var hmacHash = hmac.ComputeHash(seedByte);

                hmac.Clear();

                result = new byte[PskLength];

                // HMAC-SHA1 yields 20 bytes, and the first 16 (PskLength) are kept to match the
                // 128-bit AES block, so the same key and seed always give the same IV on both
                // ends.
                Array.Copy(hmacHash, 0, result, 0, PskLength);
            }

            return result;
        }

        /// <summary>
        /// AES加密
        /// </summary>
        public static byte[] Encrypt(byte[] src, byte[] AesKey, byte[] AesIV)
        {
            // The initializer order matters: setting BlockSize clears the IV and setting KeySize
            // clears the key, so IV and Key must be assigned after them to keep the supplied
            // values. Both must be 16 bytes long.
            var aesAlg = new AesCryptoServiceProvider
            {
                BlockSize = EncryptBlockSize,
                KeySize = EncryptKeySize,
                IV = AesIV,
                Key = AesKey,
                Mode = EncryptMode,
                Padding = EncryptPadding
            };

            using (var encryptor = aesAlg.CreateEncryptor())
            {
                // PKCS7 pads up to the next whole 16-byte block and adds a full block when the
                // input is already aligned, so 20 bytes become 32 and 32 bytes become 48.
                return encryptor.TransformFinalBlock(src, 0, src.Length);
            }
        }

        /// <summary>
        /// AES解密
        /// </summary>
        public static byte[] Decrypt(byte[] src, byte[] AesKey, byte[] AesIV)
        {
            var aesAlg = new AesCryptoServiceProvider
            {
                BlockSize = EncryptBlockSize,
                KeySize = EncryptKeySize,
                IV = AesIV,
                Key = AesKey,
                Mode = EncryptMode,
                Padding = EncryptPadding
            };

            using (var decryptor = aesAlg.CreateDecryptor())
            {
                // The input must be a multiple of 16 bytes; when the padding fails to check out,
                // as usually happens with a different key or IV, TransformFinalBlock throws
                // CryptographicException.
                return decryptor.TransformFinalBlock(src, 0, src.Length);
            }
        }

        /// <summary>
        /// 压缩
        /// </summary>
        public static byte[] Compress(byte[] src)
        {
            MemoryStream memoryStream = new MemoryStream();

            // leaveOpen is true, so memoryStream can still be read after the deflate stream is
            // closed.
            DeflateStream compressionStream = new DeflateStream(memoryStream, CompressionMode.Compress, true);

            compressionStream.Write(src, 0, src.Length);

            // Closing flushes the last compressed block; an array taken before this would be cut
            // short.
            compressionStream.Close();

            byte[] compressArray = memoryStream.ToArray();

            memoryStream.Close();

            return compressArray;
        }

        /// <summary>
        /// 解压缩
        /// </summary>
        public static byte[] DeCompress(byte[] src)
        {
            MemoryStream compressStream = new MemoryStream(src);

            MemoryStream decompressStream = new MemoryStream();

            // This reads raw Deflate with no GZip or zlib header, matching what Compress writes.
            DeflateStream deCompressionStream = new DeflateStream(compressStream, CompressionMode.Decompress);

            deCompressionStream.CopyTo(decompressStream);

            deCompressionStream.Close();

            byte[] decompressArray = decompressStream.ToArray();

            decompressStream.Close();

            compressStream.Close();

            return decompressArray;
        }

        /// <summary>
        /// 拷贝数据集
        /// </summary>
        public static void CopyDataSet(DataSet dataSetFrom, DataSet dataSetTo)
        {
            foreach (DataTable baseTable in dataSetFrom.Tables)
            {
                // Tables are matched by name, and a table the target lacks is copied whole, schema
                // and rows together.
                if (dataSetTo.Tables.IndexOf(baseTable.TableName) < 0)
                {
                    dataSetTo.Tables.Add(baseTable.Copy());
                }
                else
                {
                    // An existing target table keeps its own schema and only has its rows
                    // replaced; tables that exist only in the target stay untouched.
                    dataSetTo.Tables[baseTable.TableName].Clear();

                    foreach (DataRow dataRow in baseTable.Rows)
                    {
                        dataSetTo.Tables[baseTable.TableName].ImportRow(dataRow);
                    }
                }
            }
        }

        /// <summary>
        /// 获取DLL当前版本
        /// </summary>
        public static string GetDllCurrentVersion(string FilePath)
        {
            // FileVersion is null when the file has no version resource, and a missing file throws
            // FileNotFoundException.
            System.Diagnostics.FileVersionInfo info = System.Diagnostics.FileVersionInfo.GetVersionInfo(FilePath);

            return info.FileVersion;
        }

        /// <summary>
        /// 固定共享密钥
        /// </summary>
        public static byte[] GetAesKeyFromString(string AesKeyStr)
        {
            // Appends the configured CdbcSharedKey, or a fixed fallback when that setting is
            // absent, then keeps the first 16 characters; a null input just yields the appended
            // text. For example, a 10-character id contributes its 10 characters plus the first 6
            // of the setting. If the total is shorter than 16 characters, Substring throws
            // ArgumentOutOfRangeException. Only 16 single-byte UTF-8 characters give the 16-byte
            // key that AES-128 needs.
            AesKeyStr += System.Configuration.ConfigurationManager.AppSettings["CdbcSharedKey"] ?? "SECRET_PLACEHOLDER";

            return Encoding.UTF8.GetBytes(AesKeyStr.Substring(0, PskLength));
        }

        /// <summary>
        /// 反序列化时只绑定通讯中出现的类型：Cdbc.Common自身的类型、System.Data命名空间中的类型（数据集、数据表与枚举等），以及它们所含的基本类型与集合，包括这些类型的数组与可空类型
        /// </summary>
        sealed class CommunicatorBinder : System.Runtime.Serialization.SerializationBinder
        {
            /// <summary>
            /// 通讯中出现的mscorlib类型（UnitySerializationHolder承载DBNull与列的数据类型）
            /// </summary>
            static readonly Type[] CoreTypes = { typeof(object), typeof(string), typeof(decimal), typeof(DateTime), typeof(TimeSpan), typeof(DateTimeOffset), typeof(Guid), typeof(Version), typeof(DBNull), typeof(System.Collections.ArrayList), typeof(System.Collections.BitArray), typeof(System.Collections.Hashtable), Type.GetType("System.UnitySerializationHolder") };

            /// <summary>
            /// 绑定类型，不在通讯类型之列时抛出SerializationException
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                // With throwOnError set to true, a name that cannot be resolved throws instead of
                // returning null.
                var type = Type.GetType(typeName + ", " + assemblyName, true);

                var element = type;

                // Arrays are reduced to their element type, so int[][] is checked as int.
                while (element.IsArray)
                    element = element.GetElementType();

                // Nullable wrappers are removed, so DateTime? is checked as DateTime.
                element = Nullable.GetUnderlyingType(element) ?? element;

                // && binds tighter than ||, so the last clause needs both the System.Data assembly
                // and the System.Data namespace. The type as requested is returned; for example,
                // DataTable[] passes because DataTable is in System.Data, and it comes back as
                // DataTable[].
                if (element.Assembly == typeof(CdbcUtils).Assembly || element.IsPrimitive || Array.IndexOf(CoreTypes, element) >= 0
                    || element.Assembly == typeof(DataSet).Assembly && element.Namespace == "System.Data")
                    return type;

                throw new System.Runtime.Serialization.SerializationException("Type is not allowed in a CDBC message: " + typeName);
            }
        }
    }
}
