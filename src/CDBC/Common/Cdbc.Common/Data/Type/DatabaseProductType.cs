namespace Cdbc.Common.Data.Type
{
    /// <summary>
    /// 数据库产品类型
    /// </summary>
	public enum DatabaseProductType
    {
        /// <summary>
        /// Oracle
        /// </summary>
        Oracle = 101,

        /// <summary>
        /// My SQL
        /// </summary>
        MySql = 102,

        /// <summary>
        /// SQL Server
        /// </summary>
        SqlServer = 103,

        /// <summary>
        /// PostgresSql
        /// </summary>
        PostgresSql = 104,

        /// <summary>
        /// 未知
        /// </summary>
        Unknown = 999
    }
}
