namespace Cdbc.Common.Data.Type
{
    /// <summary>
    /// Oracle 参数类型，与 Oracle.ManagedDataAccess.Core 23.26.400 的 OracleDbType 同名同值，可相互强制转换
    /// </summary>
    public enum CdbcOracleDbType
    {
        /// <summary>
        /// BFile
        /// </summary>
        BFile = 101,

        /// <summary>
        /// Blob
        /// </summary>
        Blob = 102,

        /// <summary>
        /// Byte
        /// </summary>
        Byte = 103,

        /// <summary>
        /// Char
        /// </summary>
        Char = 104,

        /// <summary>
        /// Clob
        /// </summary>
        Clob = 105,

        /// <summary>
        /// Date
        /// </summary>
        Date = 106,

        /// <summary>
        /// Decimal
        /// </summary>
        Decimal = 107,

        /// <summary>
        /// Double
        /// </summary>
        Double = 108,

        /// <summary>
        /// Long
        /// </summary>
        Long = 109,

        /// <summary>
        /// LongRaw
        /// </summary>
        LongRaw = 110,

        /// <summary>
        /// Int16
        /// </summary>
        Int16 = 111,

        /// <summary>
        /// Int32
        /// </summary>
        Int32 = 112,

        /// <summary>
        /// Int64
        /// </summary>
        Int64 = 113,

        /// <summary>
        /// IntervalDS
        /// </summary>
        IntervalDS = 114,

        /// <summary>
        /// IntervalYM
        /// </summary>
        IntervalYM = 115,

        /// <summary>
        /// NClob
        /// </summary>
        NClob = 116,

        /// <summary>
        /// NChar
        /// </summary>
        NChar = 117,

        /// <summary>
        /// NVarchar2
        /// </summary>
        NVarchar2 = 119,

        /// <summary>
        /// Raw
        /// </summary>
        Raw = 120,

        /// <summary>
        /// RefCursor
        /// </summary>
        RefCursor = 121,

        /// <summary>
        /// Single
        /// </summary>
        Single = 122,

        /// <summary>
        /// TimeStamp
        /// </summary>
        TimeStamp = 123,

        /// <summary>
        /// TimeStampLTZ
        /// </summary>
        TimeStampLTZ = 124,

        /// <summary>
        /// TimeStampTZ
        /// </summary>
        TimeStampTZ = 125,

        /// <summary>
        /// Varchar2
        /// </summary>
        Varchar2 = 126,

        /// <summary>
        /// XmlType
        /// </summary>
        XmlType = 127,

        /// <summary>
        /// Array
        /// </summary>
        Array = 128,

        /// <summary>
        /// Object
        /// </summary>
        Object = 129,

        /// <summary>
        /// Ref
        /// </summary>
        Ref = 130,

        /// <summary>
        /// BinaryDouble
        /// </summary>
        BinaryDouble = 132,

        /// <summary>
        /// BinaryFloat
        /// </summary>
        BinaryFloat = 133,

        /// <summary>
        /// Boolean
        /// </summary>
        Boolean = 134,

        /// <summary>
        /// Json
        /// </summary>
        Json = 135,

        /// <summary>
        /// ArrayAsJson
        /// </summary>
        ArrayAsJson = 136,

        /// <summary>
        /// ObjectAsJson
        /// </summary>
        ObjectAsJson = 137,

        /// <summary>
        /// Vector
        /// </summary>
        Vector = 138,

        /// <summary>
        /// Vector_Int8
        /// </summary>
        Vector_Int8 = 139,

        /// <summary>
        /// Vector_Float32
        /// </summary>
        Vector_Float32 = 140,

        /// <summary>
        /// Vector_Float64
        /// </summary>
        Vector_Float64 = 141,

        /// <summary>
        /// Vector_Binary
        /// </summary>
        Vector_Binary = 142
    }
}
