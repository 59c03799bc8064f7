namespace Cdbc.Common.Data.Type
{
    /// <summary>
    /// MySQL 参数类型，与 MySql.Data 8.0.31 的 MySqlDbType 同名同值，可相互强制转换
    /// </summary>
    public enum CdbcMySqlDbType
    {
        /// <summary>
        /// Decimal
        /// </summary>
        Decimal = 0,

        /// <summary>
        /// Byte
        /// </summary>
        Byte = 1,

        /// <summary>
        /// Int16
        /// </summary>
        Int16 = 2,

        /// <summary>
        /// Int32
        /// </summary>
        Int32 = 3,

        /// <summary>
        /// Float
        /// </summary>
        Float = 4,

        /// <summary>
        /// Double
        /// </summary>
        Double = 5,

        /// <summary>
        /// Timestamp
        /// </summary>
        Timestamp = 7,

        /// <summary>
        /// Int64
        /// </summary>
        Int64 = 8,

        /// <summary>
        /// Int24
        /// </summary>
        Int24 = 9,

        /// <summary>
        /// Date
        /// </summary>
        Date = 10,

        /// <summary>
        /// Time
        /// </summary>
        Time = 11,

        /// <summary>
        /// DateTime
        /// </summary>
        DateTime = 12,

        /// <summary>
        /// Datetime（DateTime 的别名）
        /// </summary>
        Datetime = 12,

        /// <summary>
        /// Year
        /// </summary>
        Year = 13,

        /// <summary>
        /// Newdate
        /// </summary>
        Newdate = 14,

        /// <summary>
        /// VarString
        /// </summary>
        VarString = 15,

        /// <summary>
        /// Bit
        /// </summary>
        Bit = 16,

        /// <summary>
        /// JSON
        /// </summary>
        JSON = 245,

        /// <summary>
        /// NewDecimal
        /// </summary>
        NewDecimal = 246,

        /// <summary>
        /// Enum
        /// </summary>
        Enum = 247,

        /// <summary>
        /// Set
        /// </summary>
        Set = 248,

        /// <summary>
        /// TinyBlob
        /// </summary>
        TinyBlob = 249,

        /// <summary>
        /// MediumBlob
        /// </summary>
        MediumBlob = 250,

        /// <summary>
        /// LongBlob
        /// </summary>
        LongBlob = 251,

        /// <summary>
        /// Blob
        /// </summary>
        Blob = 252,

        /// <summary>
        /// VarChar
        /// </summary>
        VarChar = 253,

        /// <summary>
        /// String
        /// </summary>
        String = 254,

        /// <summary>
        /// Geometry
        /// </summary>
        Geometry = 255,

        /// <summary>
        /// UByte
        /// </summary>
        UByte = 501,

        /// <summary>
        /// UInt16
        /// </summary>
        UInt16 = 502,

        /// <summary>
        /// UInt32
        /// </summary>
        UInt32 = 503,

        /// <summary>
        /// UInt64
        /// </summary>
        UInt64 = 508,

        /// <summary>
        /// UInt24
        /// </summary>
        UInt24 = 509,

        /// <summary>
        /// TinyText
        /// </summary>
        TinyText = 749,

        /// <summary>
        /// MediumText
        /// </summary>
        MediumText = 750,

        /// <summary>
        /// LongText
        /// </summary>
        LongText = 751,

        /// <summary>
        /// Text
        /// </summary>
        Text = 752,

        /// <summary>
        /// VarBinary
        /// </summary>
        VarBinary = 753,

        /// <summary>
        /// Binary
        /// </summary>
        Binary = 754,

        /// <summary>
        /// Guid
        /// </summary>
        Guid = 854
    }
}
