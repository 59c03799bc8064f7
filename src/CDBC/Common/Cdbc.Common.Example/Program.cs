/*
 * Runs one CDBC request and reply inside a single process: Request plays the client, BackEnd plays
 * the server, and only byte arrays pass between them. Both sides derive the same AES key and IV
 * from the user id. The client serializes a ServiceInfoCommunicator and a CommandCommunicator with
 * the same flags, key and IV, and the back end must deserialize them with the same values. The
 * back end checks the one-time password carried in the service info. It answers with either a
 * serialized result command or a serialized error message, and its boolean result tells the client
 * which of the two to read.
 */
using System;
using System.Data;
using Cdbc.Common.Data.Client;
using Cdbc.Common.Data.Type;
using Cdbc.Common.Utils;

namespace Cdbc.Common.Example
{
    /// <summary>
    /// 示例：在一个进程中扮演CDBC客户端与后端，完成一次请求
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// 入口：参数为用户id与SQL文本
        /// </summary>
        public static int Main(string[] args)
        {
            // Exactly two arguments are required; anything else prints usage and exits with code
            // 1.
            if (args.Length != 2)
            {
                Console.WriteLine("usage: mono Cdbc.Common.Example.exe <user id> <SQL text>");
                return 1;
            }

            // The first call makes the password for the same id the back end verifies against; the
            // second makes it for a different id, so the two calls exercise the accepted and the
            // refused paths.
            Request(args[0], args[1], args[0]);
            Request(args[0], args[1], "other-" + args[0]);

            return 0;
        }

        /// <summary>
        /// 客户端：以 passwordUserId 的一次性密码发送命令，并读取后端的应答
        /// </summary>
        static void Request(string userId, string sql, string passwordUserId)
        {
            // Key and IV come from the user id alone, which is also the IV seed; BackEnd repeats
            // the same derivation, so both ends agree without exchanging key material.
            var key = CdbcUtils.GetAesKeyFromString(userId);
            var iv = CdbcUtils.CreateIV(key, userId);

            var serviceInfo = new ServiceInfoCommunicator
            {
                UserId = userId,
                DatabaseProduct = DatabaseProductType.Oracle,
                Encrypt = true,
                Compress = true,
                ConnectUTCTime = DateTime.UtcNow
            };
            // Set after the initializer because it reads ConnectUTCTime; the back end verifies the
            // password against this same time, so both travel together in the service info.
            serviceInfo.AccessTokenUser = CdbcUtils.CreateOneTimePassword(passwordUserId, serviceInfo.ConnectUTCTime);

            var command = new CommandCommunicator
            {
                Connection = new ConnectionCommunicator { ConnectionString = "Data Source=orcl", ClientId = Guid.NewGuid().ToString() },
                CommandText = sql,
                Parameters = new[] { new ParameterCommunicator { ParameterName = "id", OracleDbType = CdbcOracleDbType.Int32, Value = 1 } }
            };

            var serviceInfoBytes = serviceInfo.SerializerBytes(true, true, key, iv);
            var commandBytes = command.SerializerBytes(true, true, key, iv);
            Console.WriteLine("client: sent {0} and {1} bytes, one-time password made for {2}", serviceInfoBytes.Length, commandBytes.Length, passwordUserId);

            byte[] reply;

            // reply is filled on both paths: a serialized CommandCommunicator when true, a
            // serialized error message when false.
            if (BackEnd(userId, serviceInfoBytes, commandBytes, out reply))
            {
                var result = reply.DeserializerBytes<CommandCommunicator>(true, true, key, iv);

                // Reads only the first table, which is the single RESULT table the back end adds.
                foreach (DataRow row in result.datasetResult.Tables[0].Rows)
                {
                    Console.WriteLine("client: row {0}", string.Join(", ", row.ItemArray));
                }

                // BackEnd calls SimplifyReturnValues before replying, so this shows whether that
                // step stripped the command text.
                Console.WriteLine("client: CommandText came back {0}", result.CommandText == null ? "cleared" : "as sent");
            }
            else
            {
                Console.WriteLine("client: refused: {0}", reply.DeserializerException(true, true, key, iv).Message);
            }
        }

        /// <summary>
        /// 后端：校验一次性密码，通过时以结果集应答，否则以错误信息应答
        /// </summary>
        static bool BackEnd(string userId, byte[] serviceInfoBytes, byte[] commandBytes, out byte[] reply)
        {
            // The key must be derived before anything is deserialized, since both incoming arrays
            // were encrypted with it.
            var key = CdbcUtils.GetAesKeyFromString(userId);
            var iv = CdbcUtils.CreateIV(key, userId);

            var serviceInfo = serviceInfoBytes.DeserializerBytes<ServiceInfoCommunicator>(true, true, key, iv);

            if (!CdbcUtils.VerifyOneTimePassword(serviceInfo.UserId, serviceInfo.ConnectUTCTime, serviceInfo.AccessTokenUser))
            {
                Console.WriteLine("back end: one-time password of {0} refused", serviceInfo.UserId);
                // The error text is encrypted with the same key and IV so the client can read it
                // with DeserializerException.
                reply = CdbcException.GetMessgae(CdbcException.CODE_One_Time_Password_Expired, CdbcException.MSG_One_Time_Password_Expired).SerializerBytes(true, true, key, iv);
                return false;
            }

            var command = commandBytes.DeserializerBytes<CommandCommunicator>(true, true, key, iv);

            // Parameters[0] is read without a check, so callers must send at least one parameter;
            // Request always sends one.
            Console.WriteLine("back end: {0} runs \"{1}\" on {2} with parameter {3} = {4}", serviceInfo.UserId, command.CommandText, serviceInfo.DatabaseProduct, command.Parameters[0].ParameterName, command.Parameters[0].Value);

            // The SQL text is only printed; the reply carries a fixed two-row table built here.
            var table = new DataTable("RESULT");
            table.Columns.Add("ID", typeof(int));
            table.Columns.Add("NAME", typeof(string));
            table.Rows.Add(1, "Scott");
            table.Rows.Add(2, "King");
            command.datasetResult = new DataSet();
            command.datasetResult.Tables.Add(table);
            command.SimplifyReturnValues();

            reply = command.SerializerBytes(true, true, key, iv);
            return true;
        }
    }
}
