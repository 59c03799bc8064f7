/*
 * Exercises CdbcUtils through its public results: one-time passwords over a time window,
 * compressed and encrypted byte round trips, error messages over the wire, XML reading, DataSet
 * copying and the assembly file version. The shared Key and IV fields are built once from fixed
 * inputs and reused by the encrypted tests, so the serializing and deserializing calls in a test
 * agree on them. The Key field is derived from the id used in the password tests.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using Cdbc.Common.Data.Client;
using Cdbc.Common.Data.Type;
using Cdbc.Common.Utils;
using Xunit;

namespace Cdbc.Common.Tests
{
    /// <summary>
    /// CdbcUtils 的测试：一次性密码、传输格式、异常传输、XML、数据集拷贝与版本
    /// </summary>
    public class CdbcUtilsTests
    {
        /// <summary>
        /// 由用户id生成的AES密钥
        /// </summary>
        static readonly byte[] Key = CdbcUtils.GetAesKeyFromString("user01");

        /// <summary>
        /// 由密钥与连接时间生成的AES IV
        /// </summary>
        static readonly byte[] IV = CdbcUtils.CreateIV(Key, "2026-01-01T12:00:00Z");

        /// <summary>
        /// 一次性密码在前后一个步长内对同一密钥有效，对其他密钥、三个步长之后或位数不足时无效
        /// </summary>
        [Fact]
        public void OneTimePasswordVerifiesWithinOneStepForItsKeyOnly()
        {
            // A fixed UTC time makes the password repeatable; per the asserts, offsets of ±30
            // seconds still verify while +90 seconds does not.
            var time = new DateTime(2026, 1, 1, 12, 0, 0, DateTimeKind.Utc);
            var password = CdbcUtils.CreateOneTimePassword("user01", time);
            var errMsg = string.Empty;

            // The ref overload is used here so that its errMsg can be checked after a success.
            Assert.True(CdbcUtils.VerifyOneTimePassword("user01", time.AddSeconds(30), password, ref errMsg));
            Assert.True(CdbcUtils.VerifyOneTimePassword("user01", time.AddSeconds(-30), password));
            // Same time but another id must fail, so the password depends on the id.
            Assert.False(CdbcUtils.VerifyOneTimePassword("user02", time, password));
            Assert.False(CdbcUtils.VerifyOneTimePassword("user01", time.AddSeconds(90), password));
            // None of the single digits 0–9 verifies at the creation time, so a one-character
            // password is refused.
            Assert.DoesNotContain(Enumerable.Range(0, 10), digit => CdbcUtils.VerifyOneTimePassword("user01", time, digit.ToString()));
            // errMsg stays empty after the successful ref call above.
            Assert.Equal(string.Empty, errMsg);
        }

        /// <summary>
        /// 空密码校验失败，无密码时并给出错误信息
        /// </summary>
        [Fact]
        public void EmptyPasswordFailsWithErrMsg()
        {
            var errMsg = string.Empty;

            // This overload takes key bytes rather than a user id; both empty and null passwords
            // return false.
            Assert.False(CdbcUtils.VerifyOneTimePassword(Key, DateTime.UtcNow, string.Empty, ref errMsg));
            Assert.False(CdbcUtils.VerifyOneTimePassword(Key, DateTime.UtcNow, null, ref errMsg));
            // Asserted once after both calls, so it shows that at least one of them set the
            // message, not which.
            Assert.NotEmpty(errMsg);
        }

        /// <summary>
        /// DataAdapterCommunicator 经压缩加密往返后不变，换密钥则无法解密；密钥以配置的共享密钥补齐；通讯之外的类型不被反序列化
        /// </summary>
        [Fact]
        public void DataAdapterCommunicatorSurvivesCompressedEncryptedRoundTrip()
        {
            // A one-row DataSet travels with the command, so the round trip covers DataSet content
            // as well as command and parameter fields.
            var dataSet = new DataSet();
            var table = dataSet.Tables.Add("EMP");
            table.Columns.Add("NAME", typeof(string));
            table.Rows.Add("Scott");
            var adapter = new DataAdapterCommunicator
            {
                SelectCommand = new CommandCommunicator
                {
                    CommandText = "select name from emp where id = :id",
                    Parameters = new[] { new ParameterCommunicator { ParameterName = "id", OracleDbType = CdbcOracleDbType.Int32, Value = 7 } }
                },
                dataSetPara = dataSet
            };

            var bytes = adapter.SerializerBytes(true, true, Key, IV);
            var back = bytes.DeserializerBytes<DataAdapterCommunicator>(true, true, Key, IV);

            Assert.Equal(adapter.SelectCommand.CommandText, back.SelectCommand.CommandText);
            Assert.Equal(CdbcOracleDbType.Int32, back.SelectCommand.Parameters[0].OracleDbType);
            // Compared as int 7, so the boxed parameter value keeps its type through
            // serialization.
            Assert.Equal(7, back.SelectCommand.Parameters[0].Value);
            Assert.Equal("Scott", back.dataSetPara.Tables["EMP"].Rows[0]["NAME"]);
            // The same bytes and IV with a key from another id must throw, showing the payload
            // depends on the key.
            Assert.ThrowsAny<Exception>(() => bytes.DeserializerBytes<DataAdapterCommunicator>(true, true, CdbcUtils.GetAesKeyFromString("user02"), IV));
            // The six-character id is padded with configured text to the 16 bytes asserted here.
            Assert.Equal(Encoding.UTF8.GetBytes("user01shared-key"), Key);
            // Serializing a Uri succeeds but reading it back throws SerializationException, so
            // deserialization accepts only certain types.
            Assert.Throws<SerializationException>(() => new Uri("http://localhost/").SerializerBytes().DeserializerBytes<Uri>());
        }

        /// <summary>
        /// 没有密钥或种子时IV为空，否则为16字节
        /// </summary>
        [Fact]
        public void CreateIVNeedsKeyAndSeed()
        {
            // A null key or an empty seed yields an empty array rather than throwing; with both
            // present the IV is 16 bytes.
            Assert.Empty(CdbcUtils.CreateIV(null, "seed"));
            Assert.Empty(CdbcUtils.CreateIV(Key, string.Empty));
            Assert.Equal(16, IV.Length);
        }

        /// <summary>
        /// CdbcException 经二进制往返后保留消息与错误码
        /// </summary>
        [Fact]
        public void CdbcExceptionKeepsMessageAndCodeOverTheWire()
        {
            var message = CdbcException.GetMessgae(CdbcException.CODE_One_Time_Password_Expired, CdbcException.MSG_One_Time_Password_Expired);

            // Uses the no-argument overloads, so this round trip is neither compressed nor
            // encrypted.
            var back = new CdbcException(message, CdbcException.CODE_One_Time_Password_Expired).SerializerBytes().DeserializerBytes<CdbcException>();

            // The expected text shows the layout GetMessgae produces; ErrorCode is checked
            // separately because it survives as its own value.
            Assert.Equal("ERROR 10030 : Authorization error, please try to restart the application.", back.Message);
            Assert.Equal(CdbcException.CODE_One_Time_Password_Expired, back.ErrorCode);
        }

        /// <summary>
        /// DeserializerException 读取压缩加密的消息，不能解密时按明文读取
        /// </summary>
        [Fact]
        public void DeserializerExceptionReadsEncryptedOrPlainMessage()
        {
            var sent = CdbcException.GetMessgae(CdbcException.CODE_No_user_id_identified, CdbcException.MSG_No_user_id_identified);

            // The message is a plain string; DeserializerException wraps it, so .Message returns
            // the exact text.
            Assert.Equal(sent, sent.SerializerBytes(true, true, Key, IV).DeserializerException(true, true, Key, IV).Message);
            // Written without compression or encryption yet read with both flags and the key; the
            // fallback to plain reading makes this pass.
            Assert.Equal(sent, sent.SerializerBytes().DeserializerException(true, true, Key, IV).Message);
        }

        /// <summary>
        /// 由XML文本反序列化 ServiceInfoCommunicator
        /// </summary>
        [Fact]
        public void DeserializeReadsServiceInfoFromXml()
        {
            // Element names match the property names, and the enum is given by member name.
            var xml = "<ServiceInfoCommunicator><UserId>user01</UserId><DatabaseProduct>PostgresSql</DatabaseProduct></ServiceInfoCommunicator>";

            var info = xml.Deserialize<ServiceInfoCommunicator>();

            Assert.Equal("user01", info.UserId);
            Assert.Equal(DatabaseProductType.PostgresSql, info.DatabaseProduct);
        }

        /// <summary>
        /// CopyDataSet 添加目标缺少的表，替换已有表的行
        /// </summary>
        [Fact]
        public void CopyDataSetAddsMissingTablesAndReplacesRows()
        {
            var from = new DataSet();
            from.Tables.Add("EMP").Columns.Add("NAME");
            from.Tables["EMP"].Rows.Add("Scott");
            from.Tables.Add("DEPT").Columns.Add("DNAME");
            from.Tables["DEPT"].Rows.Add("Sales");
            var to = new DataSet();
            to.Tables.Add("EMP").Columns.Add("NAME");
            to.Tables["EMP"].Rows.Add("Old");

            // Copies from into to in place; from is only read.
            CdbcUtils.CopyDataSet(from, to);

            // EMP ends with only "Scott", so the old row is replaced rather than kept alongside.
            Assert.Equal(new object[] { "Scott" }, to.Tables["EMP"].Rows.Cast<DataRow>().Select(row => row["NAME"]));
            // DEPT existed only in from, so it is added to to together with its row.
            Assert.Equal("Sales", to.Tables["DEPT"].Rows[0]["DNAME"]);
        }

        /// <summary>
        /// GetDllCurrentVersion 给出 Cdbc.Common.dll 的文件版本
        /// </summary>
        [Fact]
        public void GetDllCurrentVersionReadsFileVersion()
        {
            var assembly = typeof(CdbcUtils).Assembly;

            // The expected version comes from the attribute on the loaded assembly, while
            // CdbcUtils reads it from the file at assembly.Location, so the two sources must
            // agree.
            Assert.Equal(assembly.GetCustomAttribute<AssemblyFileVersionAttribute>().Version, CdbcUtils.GetDllCurrentVersion(assembly.Location));
        }
    }
}
