namespace Cdbc.Common.Data.Type
{
    /// <summary>
    /// PostgreSQL 参数类型，与 Npgsql 5.0.7 的 NpgsqlDbType 同名同值，可相互强制转换
    /// </summary>
    public enum CdbcNpgsqlDbType
    {
        /// <summary>
        /// Bigint
        /// </summary>
        Bigint = 1,

        /// <summary>
        /// Boolean
        /// </summary>
        Boolean = 2,

        /// <summary>
        /// Box
        /// </summary>
        Box = 3,

        /// <summary>
        /// Bytea
        /// </summary>
        Bytea = 4,

        /// <summary>
        /// Circle
        /// </summary>
        Circle = 5,

        /// <summary>
        /// Char
        /// </summary>
        Char = 6,

        /// <summary>
        /// Date
        /// </summary>
        Date = 7,

        /// <summary>
        /// Double
        /// </summary>
        Double = 8,

        /// <summary>
        /// Integer
        /// </summary>
        Integer = 9,

        /// <summary>
        /// Line
        /// </summary>
        Line = 10,

        /// <summary>
        /// LSeg
        /// </summary>
        LSeg = 11,

        /// <summary>
        /// Money
        /// </summary>
        Money = 12,

        /// <summary>
        /// Numeric
        /// </summary>
        Numeric = 13,

        /// <summary>
        /// Path
        /// </summary>
        Path = 14,

        /// <summary>
        /// Point
        /// </summary>
        Point = 15,

        /// <summary>
        /// Polygon
        /// </summary>
        Polygon = 16,

        /// <summary>
        /// Real
        /// </summary>
        Real = 17,

        /// <summary>
        /// Smallint
        /// </summary>
        Smallint = 18,

        /// <summary>
        /// Text
        /// </summary>
        Text = 19,

        /// <summary>
        /// Time
        /// </summary>
        Time = 20,

        /// <summary>
        /// Timestamp
        /// </summary>
        Timestamp = 21,

        /// <summary>
        /// Varchar
        /// </summary>
        Varchar = 22,

        /// <summary>
        /// Refcursor
        /// </summary>
        Refcursor = 23,

        /// <summary>
        /// Inet
        /// </summary>
        Inet = 24,

        /// <summary>
        /// Bit
        /// </summary>
        Bit = 25,

        /// <summary>
        /// TimestampTZ
        /// </summary>
        TimestampTZ = 26,

        /// <summary>
        /// TimestampTz（TimestampTZ 的别名）
        /// </summary>
        TimestampTz = 26,

        /// <summary>
        /// Uuid
        /// </summary>
        Uuid = 27,

        /// <summary>
        /// Xml
        /// </summary>
        Xml = 28,

        /// <summary>
        /// Oidvector
        /// </summary>
        Oidvector = 29,

        /// <summary>
        /// Interval
        /// </summary>
        Interval = 30,

        /// <summary>
        /// TimeTZ
        /// </summary>
        TimeTZ = 31,

        /// <summary>
        /// TimeTz（TimeTZ 的别名）
        /// </summary>
        TimeTz = 31,

        /// <summary>
        /// Name
        /// </summary>
        Name = 32,

        /// <summary>
        /// Abstime
        /// </summary>
        Abstime = 33,

        /// <summary>
        /// MacAddr
        /// </summary>
        MacAddr = 34,

        /// <summary>
        /// Json
        /// </summary>
        Json = 35,

        /// <summary>
        /// Jsonb
        /// </summary>
        Jsonb = 36,

        /// <summary>
        /// Hstore
        /// </summary>
        Hstore = 37,

        /// <summary>
        /// InternalChar
        /// </summary>
        InternalChar = 38,

        /// <summary>
        /// Varbit
        /// </summary>
        Varbit = 39,

        /// <summary>
        /// Unknown
        /// </summary>
        Unknown = 40,

        /// <summary>
        /// Oid
        /// </summary>
        Oid = 41,

        /// <summary>
        /// Xid
        /// </summary>
        Xid = 42,

        /// <summary>
        /// Cid
        /// </summary>
        Cid = 43,

        /// <summary>
        /// Cidr
        /// </summary>
        Cidr = 44,

        /// <summary>
        /// TsVector
        /// </summary>
        TsVector = 45,

        /// <summary>
        /// TsQuery
        /// </summary>
        TsQuery = 46,

        /// <summary>
        /// Regtype
        /// </summary>
        Regtype = 49,

        /// <summary>
        /// Geometry
        /// </summary>
        Geometry = 50,

        /// <summary>
        /// Citext
        /// </summary>
        Citext = 51,

        /// <summary>
        /// Int2Vector
        /// </summary>
        Int2Vector = 52,

        /// <summary>
        /// Tid
        /// </summary>
        Tid = 53,

        /// <summary>
        /// MacAddr8
        /// </summary>
        MacAddr8 = 54,

        /// <summary>
        /// Geography
        /// </summary>
        Geography = 55,

        /// <summary>
        /// Regconfig
        /// </summary>
        Regconfig = 56,

        /// <summary>
        /// JsonPath
        /// </summary>
        JsonPath = 57,

        /// <summary>
        /// PgLsn
        /// </summary>
        PgLsn = 59,

        /// <summary>
        /// LTree
        /// </summary>
        LTree = 60,

        /// <summary>
        /// LQuery
        /// </summary>
        LQuery = 61,

        /// <summary>
        /// LTxtQuery
        /// </summary>
        LTxtQuery = 62,

        /// <summary>
        /// Range
        /// </summary>
        Range = 0x40000000,

        /// <summary>
        /// Array
        /// </summary>
        Array = int.MinValue
    }
}
