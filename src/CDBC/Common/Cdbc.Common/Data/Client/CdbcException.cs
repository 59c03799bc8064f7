using System;
using System.Data.Common;

namespace Cdbc.Common.Data.Client
{
    /// <summary>
    /// Cdbc数据客户端异常类，用于异常处理
    /// </summary>
    [Serializable]
    public class CdbcException : DbException
    {
        /// <summary>
        /// 未授权，Client异常#1001
        /// </summary>
        public const int CODE_Client_Unauthorized = 1001;
        /// <summary>
        /// 未授权，Client异常#1001
        /// </summary>
        public const string MSG_Client_Unauthorized = "Not authorized.";

        /// <summary>
        /// ERROR： #10001
        /// </summary>
        public const int CODE_No_user_id_identified = 10001;
        /// <summary>
        /// ERROR： #10001
        /// </summary>
        public const string MSG_No_user_id_identified = "No user id identified.";

        /// <summary>
        /// ERROR： #10002
        /// </summary>
        public const int CODE_User_not_found = 10002;
        /// <summary>
        /// ERROR： #10002 - User is not authorized!
        /// </summary>
        public const string MSG_User_not_found = "User is not authorized.";

        /// <summary>
        /// ERROR： #10003
        /// </summary>
        public const int CODE_User_is_not_authorized = 10003;
        /// <summary>
        /// ERROR： #10003 - User is not authorized!
        /// </summary>
        public const string MSG_User_is_not_authorized = "User is not authorized.";

        /// <summary>
        /// Connection连接异常 #10010
        /// </summary>
        public const int CODE_Invalid_connection = 10010;
        /// <summary>
        /// Connection连接异常 #10010
        /// </summary>
        public const string MSG_Invalid_connection = "Invalid connection string.";

        /// <summary>
        /// ERROR： #10020
        /// </summary>
        public const int CODE_No_Application_Id = 10020;
        /// <summary>
        /// ERROR： #10020 - Application is not authorized!
        /// </summary>
        public const string MSG_No_Application_Id = "Application is not authorized.";

        /// <summary>
        /// ERROR： #10021
        /// </summary>
        public const int CODE_Application_Id_not_found = 10021;
        /// <summary>
        /// ERROR： #10021 - Application is not authorized!
        /// </summary>
        public const string MSG_Application_Id_not_found = "Application is not authorized.";

        /// <summary>
        /// ERROR： #10022
        /// </summary>
        public const int CODE_Application_is_not_authorized = 10022;
        /// <summary>
        /// ERROR： #10022 - Application is not authorized!
        /// </summary>
        public const string MSG_Application_is_not_authorized = "Application is not authorized.";

        /// <summary>
        /// ERROR： #10030
        /// </summary>
        public const int CODE_One_Time_Password_Expired = 10030;
        /// <summary>
        /// ERROR： #10030 - Authorization error!
        /// </summary>
        public const string MSG_One_Time_Password_Expired = "Authorization error, please try to restart the application.";

        /// <summary>
        /// Initializes a new instance of the CdbcException Class with a specified error message
        /// </summary>
        /// <param name="message"></param>
        public CdbcException(string message) : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the CdbcException Class with a specified error message and error code.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="errorCode"></param>
        public CdbcException(string message, int errorCode)
          : base(message, errorCode)
        {
        }

        /// <summary>
        /// Initializes a new instance of the CdbcException Class with serialized data.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected CdbcException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// 格式化输出到界面中的消息
        /// </summary>
        /// <param name="code">ERROR： </param>
        /// <param name="msg">Exception错误信息</param>
        /// <returns>自定义格式化输出字符串</returns>
        public static string GetMessgae(int code, string msg)
        {
            // Several codes share one message text (10002 and 10003 both read "User is not
            // authorized.", and 10020 to 10022 all read "Application is not authorized."), so the
            // number in this string is the only thing that tells those cases apart. For example,
            // 10030 with MSG_One_Time_Password_Expired gives "ERROR 10030 : Authorization error,
            // please try to restart the application.". A null msg formats as an empty string,
            // leaving "ERROR 10030 : ".
            return string.Format("ERROR {0} : {1}", code, msg);
        }
    }

    #region CommandBuilder相关Communicator

    /// <summary>
    /// CommandBuilder的Communicator
    /// </summary>
    [Serializable]
    public class CommandBuilderCommunicator
    {
        /// <summary>
        /// 枚举可以使用CommandBuilder生成的命令。
        /// </summary>
        public enum CommandType
        {
            /// <summary>
            /// INSERT 命令。
            /// </summary>
            Insert = 1,
            /// <summary>
            /// UPDATE 命令。
            /// </summary>
            Update = 2,
            /// <summary>
            /// DELETE 命令。
            /// </summary>
            Delete = 3
        }

        /// <summary>
        /// 获取或设置一个值，该值指定 CommandBuilder 在构建 SQL 命令时是否区分大小写。
        /// </summary>
		public bool? CaseSensitive { get; set; }

        /// <summary>
        /// 获取或设置开始字符或引用语法字符，以供 CommandBuilder 用于对类型或者对象名中带有不应被解释为类型分隔符 (或着重号在最后出现引号之内) 的特殊字符的类型和对象名称加引号。
        /// </summary>
        public string QuotePrefix { get; set; }

        /// <summary>
        /// 获取或设置结尾字符或引用语法字符，以供 CommandBuilder 用于对类型或者对象名中带有不应被解释为类型分隔符 (或着重号在最后出现引号之内) 的特殊字符的类型和对象名称加引号。
        /// </summary>
        public string QuoteSuffix { get; set; }
        
        /// <summary>
        /// 获取或设置一个 String，以供 CommandBuilder 用于分隔架构中对象的名称。
        /// </summary>
        public string SchemaSeparator { get; set; }
        
        /// <summary>
        /// 获取CommandBuilder生成的Command信息。
        /// </summary>
        public CommandType CommandTypeToGet { get; set; }

        /// <summary>
        /// DataAdapter的通信结构
        /// </summary>
		public DataAdapterCommunicator DataAdapter { get; set; }

        /// <summary>
        /// 返回CommandCommunicator类型，用于通信。
        /// </summary>
        public CommandCommunicator cmdReturn { get; set; }
    }

    #endregion

    #region Command 相关 Communicator

    /// <summary>
    /// Command的Communicator
    /// </summary>
    [Serializable]
    public class CommandCommunicator
    {
        /// <summary>
        /// Command生成的Connection
        /// </summary>
        public ConnectionCommunicator Connection { get; set; }

        /// <summary>
        /// SQLDatabaseCommand Text.
        /// </summary>
        public string CommandText { get; set; }

        /// <summary>
        /// The timeout period for the Command.
        /// </summary>
        public int CommandTimeout { get; set; }

        /// <summary>
        /// Command类型.
        /// </summary>
        public System.Data.CommandType CommandType { get; set; }

        /// <summary>
        /// Command相关参数的列表集合.
        /// </summary>
        public ParameterCommunicator[] Parameters { get; set; }

        /// <summary>
        /// UpdatedRowSource属性.
        /// </summary>
        public System.Data.UpdateRowSource? UpdatedRowSource { get; set; }

        /// <summary>
        /// CommandBehavior属性.
        /// </summary>
        public System.Data.CommandBehavior? CommandBehavior { get; set; }

        /// <summary>
        /// AddRowid属性.
        /// </summary>
        public bool? AddRowid { get; set; }

        /// <summary>
        /// AddToStatementCache属性.
        /// </summary>
        public bool? AddToStatementCache { get; set; }

        /// <summary>
        /// ArrayBindCount属性.
        /// </summary>
        public int? ArrayBindCount { get; set; }

        /// <summary>
        /// BindByName属性.
        /// </summary>
        public bool? BindByName { get; set; }

        /// <summary>
        /// 返回结果参数.
        /// </summary>
        public int numReturn { get; set; }

        /// <summary>
        /// 返回结果参数.
        /// </summary>
        public object objReturn { get; set; }

        /// <summary>
        /// 返回结果参数.
        /// </summary>
        public System.Data.DataSet datasetResult { get; set; }

        /// <summary>
        /// 返回结果参数.
        /// </summary>
        public string srcTable { get; set; }

        /// <summary>
        /// 精简返回值.
        /// </summary>
        public void SimplifyReturnValues()
        {
            // Only CommandText is dropped. Parameters, Connection and the result fields numReturn,
            // objReturn, datasetResult and srcTable keep their values, so results and output
            // parameter values still travel with the object. Anything that reads CommandText after
            // this call gets null.
            CommandText = null;
        }
    }

    #endregion

    #region Connection 相关 Communicator

    /// <summary>
    /// Connection 的通信结构
    /// </summary>
    [Serializable]
    public class ConnectionCommunicator
    {
        /// <summary>
        /// 获取之前用于打开连接的连接字符串中的字符串。
        /// </summary>
        public string ConnectionString { get; set; }

        /// <summary>
        /// 客户端ID（自动生成了一个guid）
        /// </summary>
        public string ClientId { get; set; }

        /// <summary>
        /// 获取客户端连接到的服务器的版本
        /// </summary>
        public string ServerVersion { get; set; }

        /// <summary>
        /// 获取 DbProviderFactory 的名称。
        /// </summary>
        public string ProviderName { get; set; }

        /// <summary>
        /// 获取当前数据库或打开之后要使用的数据库名称
        /// </summary>
        public string Database { get; set; }

        /// <summary>
        /// 获取当前连接的数据源的名称
        /// </summary>
        public string DataSource { get; set; }

        /// <summary>
        /// 会话信息
        /// </summary>
        public GlobalizationCommunicator sessionInfo { get; set; }

        /// <summary>
        /// 会话信息是否已设置
        /// </summary>
        public bool isSessionInfoSet { get; set; } = false;

        /// <summary>
        /// 精简返回值.
        /// </summary>
        public void SimplifyReturnValues()
        {
            // This is cleared to string.Empty rather than null, so a null check will not notice
            // the cleared value, while string.IsNullOrEmpty will. ClientId, sessionInfo and the
            // other connection fields keep their values.
            ConnectionString = string.Empty;
        }
    }

    #endregion

    #region DataAdapter 相关 Communicator

    /// <summary>
    /// DataAdapter 的通信结构
    /// </summary>
    [Serializable]
    public class DataAdapterCommunicator
    {
        /// <summary>
        /// 用于筛选数据源中数据的 Transact-SQL 语句或者存储过程
        /// </summary>
        public CommandCommunicator SelectCommand { get; set; }

        /// <summary>
        /// 将新的记录插入 Data Source 的 Transact-SQL 语句或者存储过程
        /// </summary>
        public CommandCommunicator InsertCommand { get; set; }

        /// <summary>
        /// 更新 Data Source 中记录的 Transact-SQL 语句或者存储过程
        /// </summary>
        public CommandCommunicator UpdateCommand { get; set; }

        /// <summary>
        /// 从 Data Source 中删除记录的 Transact-SQL 语句或者存储过程
        /// </summary>
        public CommandCommunicator DeleteCommand { get; set; }

        /// <summary>
        /// 获取或设置每批次中处理的行数，用于更新。
        /// </summary>
        public int UpdateBatchSize { get; set; }

        /// <summary>
        /// 数据摘取语句集合
        /// </summary>
        public CommandCommunicator[] SelectCommandCollection { get; set; }

        /// <summary>
        /// 数据表名称
        /// </summary>
        public string[] srcTableCollection { get; set; }

        /// <summary>
        /// 数据摘取语句执行结果返回值
        /// </summary>
        public int[] numReturnCollection { get; set; }

        /// <summary>
        /// 用以更新的数据集参数
        /// </summary>
        public System.Data.DataSet dataSetPara { get; set; }

        /// <summary>
        /// 
        /// 用以更新的数据表参数
        /// </summary>
        public System.Data.DataTable dataTablePara { get; set; }

        /// <summary>
        /// 用以更新的数据行参数
        /// </summary>
        public object[][] dataRowsPara { get; set; }

        /// <summary>
        /// 
        /// 数据表名称
        /// </summary>
        public string srcTable { get; set; }

        /// <summary>
        /// 是否具有CommandBuilder
        /// </summary>
        public bool haveCommandBuilder { get; set; } = false;

        /// <summary>
        /// FillSchema方法SchemaType参数
        /// </summary>
        public System.Data.SchemaType? SchemaType { get; set; }

        /// <summary>
        /// Fill方法接收到的结果集的行数，用于Fill和各种Update方法之后的返回值，以及FillSchema方法之后填充的DataTable数量。
        /// </summary>
        public int numReturn { get; set; }

        /// <summary>
        /// Fill方法之后返回的数据表集合
        /// </summary>
        public System.Data.DataTable[] dataTableArrayReturn { get; set; }

        /// <summary>
        /// Fill方法之后返回的数据表
        /// </summary>
        public System.Data.DataTable dataTableReturn { get; set; }

        /// <summary>
        /// 使用客户端发送更新
        /// </summary>
        public UpdateType updateType { get; set; }

        /// <summary>
        /// 更新类型枚举
        /// </summary>
		public enum UpdateType
        {
            /// <summary>
            /// 更新DataSet类型
            /// </summary>
			UpdateDataSet = 1,

            /// <summary>
            /// 更新DataTable类型
            /// </summary>
			UpdateDataTable
        }

        /// <summary>
        /// 精简返回值.
        /// </summary>
        public void SimplifyReturnValues()
        {
            // An adapter may be set up for only some of these operations, so each command is
            // checked for null before it is reduced. Only these four are touched. The entries of
            // SelectCommandCollection keep their CommandText, and the Connection inside each
            // command keeps its ConnectionString. Returned tables, dataSetPara and dataRowsPara
            // are also left as they are.
            if (SelectCommand != null) SelectCommand.SimplifyReturnValues();
            if (InsertCommand != null) InsertCommand.SimplifyReturnValues();
            if (UpdateCommand != null) UpdateCommand.SimplifyReturnValues();
            if (DeleteCommand != null) DeleteCommand.SimplifyReturnValues();
        }
    }

    #endregion

    #region GlobalizationCommunicator 相关 Communicator
    /// <summary>
    /// 会话的通信结构
    /// </summary>
    [Serializable]
    public class GlobalizationCommunicator
    {
        /// <summary>
        /// 返回与会话有关的日历文化习俗。
        /// </summary>
        public string Calendar { get; set; }

        /// <summary>
        /// 返回 LIKE 操作符匹配是否区分大小写。
        /// </summary>
        public string Comparison { get; set; }

        /// <summary>
        /// 返回货币值的显示格式。 
        /// </summary>
        public string Currency { get; set; }

        /// <summary>
        /// 返回日期格式模型，以指定转换后的输出字符串中所含日期成分的顺序。
        /// </summary>
        public string DateFormat { get; set; }

        /// <summary>
        /// 返回对各日期元素（例如月份和一周中的日期）进行转换和解析时使用的日语。
        /// </summary>
        public string DateLanguage { get; set; }

        /// <summary>
        /// 返回二次货币符号。 
        /// </summary>
        public string DualCurrency { get; set; }

        /// <summary>
        /// 返回货币值的显示格式。
        /// </summary>
        public string ISOCurrency { get; set; }

        /// <summary>
        /// 返回用于生成所有消息以及数字和日期格式设置的区域设置。
        /// </summary>
        public string Language { get; set; }

        /// <summary>
        /// 返回数据的类型化位置的长度语义学。 
        /// </summary>
        public string LengthSemantics { get; set; }

        /// <summary>
        /// 当数据库存储不兼容而强制字符集转换期间发生数据错误时启用异常处理。
        /// </summary>
        public bool? NCharConversionException { get; set; }

        /// <summary>
        /// 返回所使用的数字字符分隔符。
        /// </summary>
        public string NumericCharacters { get; set; }

        /// <summary>
        /// 确定针对 NLS_COMP 参数在查询中所使用的排序顺序的类型。
        /// </summary>
        public string Sort { get; set; }

        /// <summary>
        /// 返回计数的数据库区域。
        /// </summary>
        public string Territory { get; set; }

        /// <summary>
        /// 返回默认的 TIMESTAMP 数据类型显示格式。
        /// </summary>
        public string TimeStampFormat { get; set; }

        /// <summary>
        /// 返回默认的 TIMESTAMP WITH TIME ZONE 数据类型显示格式。
        /// </summary>
        public string TimeStampTZFormat { get; set; }

        /// <summary>
        /// 返回会话区域。
        /// </summary>
        public string TimeZone { get; set; }
    }

    #endregion

    #region Parameter 相关 Communicator

    /// <summary>
    /// Parameter参数的Communicator
    /// </summary>
    [Serializable]
    public class ParameterCommunicator
    {
        /// <summary>
        /// 获取 DbType
        /// </summary>
        public System.Data.DbType? DbType { get; set; }

        /// <summary>
        /// 获取与 Parameter 关联的 CdbcOracleDataType。
        /// </summary>
        public Type.CdbcOracleDbType? OracleDbType { get; set; }

        /// <summary>
        /// 获取与 Parameter 关联的 CdbcMySqlDataType。
        /// </summary>
        public Type.CdbcMySqlDbType? MySqlDbType { get; set; }

        /// <summary>
        /// 获取与 Parameter 关联的 CdbcNpgsqlDbType。
        /// </summary>
        public Type.CdbcNpgsqlDbType? NpgsqlDbType { get; set; }

        /// <summary>
        /// 获取 System.Data.SqlDbType。
        /// </summary>
        public System.Data.SqlDbType? SqlDbType { get; set; }

        /// <summary>
        /// 获取系统参数类型（输入、输出、输入与输出）。
        /// </summary>
        public System.Data.ParameterDirection? Direction { get; set; }
        
        /// <summary>
        /// 获取参数声明是否可为空。
        /// </summary>
        public bool? IsNullable { get; set; }

        /// <summary>
        /// 获取参数的名称
        /// </summary>
        public string ParameterName { get; set; }

        /// <summary>
        /// 字段大小
        /// </summary>
        public int? Size { get; set; }

        /// <summary>
        /// 原列名称
        /// </summary>
        public string SourceColumn { get; set; }

        /// <summary>
        /// 是否将参数映射到源数据列，值为null
        /// </summary>
        public bool? SourceColumnNullMapping { get; set; }

        /// <summary>
        /// 获取DataSet的数据版本
        /// </summary>
        public System.Data.DataRowVersion? SourceVersion { get; set; }

        /// <summary>
        /// 获取Parameter的值（由于是通用类，无法确定类型）
        /// </summary>
		public object Value { get; set; }
    }

    #endregion

    #region ServiceInfo 相关 Communicator

    /// <summary>
    /// CDBC服务客户端信息
    /// </summary>
    [Serializable]
    public class ServiceInfoCommunicator
    {
        /// <summary>
        /// 用户名
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// 数据库产品
        /// </summary>
        public Type.DatabaseProductType DatabaseProduct { get; set; }

        /// <summary>
        /// 加密
        /// </summary>
        public bool Encrypt { get; set; }

        /// <summary>
        /// 压缩
        /// </summary>
        public bool Compress { get; set; } = false;

        /// <summary>
        /// 应用程序授权令牌
        /// </summary>
        public string AccessTokenApplication { get; set; }

        /// <summary>
        /// 用户授权令牌
        /// </summary>
        public string AccessTokenUser { get; set; }

        /// <summary>
        /// 连接至Server的时间
        /// </summary>
        public DateTime ConnectUTCTime { get; set; }

        /// <summary>
        /// 应用程序ID
        /// </summary>
        public string ApplicationId { get; set; }

        /// <summary>
        /// 共享密钥
        /// </summary>
        public byte[] ConnectionToken { get; set; }
    }

    #endregion
}
