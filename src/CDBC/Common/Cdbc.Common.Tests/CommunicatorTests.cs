/*
 * Checks what SimplifyReturnValues removes from a communicator before it is sent back, and that
 * the other fields are left alone.
 */
using Cdbc.Common.Data.Client;
using Xunit;

namespace Cdbc.Common.Tests
{
    /// <summary>
    /// Communicator 的测试
    /// </summary>
    public class CommunicatorTests
    {
        /// <summary>
        /// DataAdapterCommunicator 精简返回值时清空各命令的 CommandText，其余不变
        /// </summary>
        [Fact]
        public void DataAdapterSimplifyClearsCommandTextsOnly()
        {
            // The timeout and table name are fields that must survive the call alongside the two
            // cleared texts.
            var adapter = new DataAdapterCommunicator
            {
                SelectCommand = new CommandCommunicator { CommandText = "select * from emp", CommandTimeout = 30 },
                UpdateCommand = new CommandCommunicator { CommandText = "update emp set name = :name" },
                srcTable = "EMP"
            };

            adapter.SimplifyReturnValues();

            // CommandText becomes null on each command, both Select and Update.
            Assert.Null(adapter.SelectCommand.CommandText);
            Assert.Null(adapter.UpdateCommand.CommandText);
            Assert.Equal(30, adapter.SelectCommand.CommandTimeout);
            Assert.Equal("EMP", adapter.srcTable);
        }

        /// <summary>
        /// ConnectionCommunicator 精简返回值时清空 ConnectionString
        /// </summary>
        [Fact]
        public void ConnectionSimplifyClearsConnectionString()
        {
            var connection = new ConnectionCommunicator { ConnectionString = "Data Source=orcl", Database = "orcl" };

            connection.SimplifyReturnValues();

            // ConnectionString ends as an empty string, not null, because Assert.Empty on a null
            // string would throw rather than pass.
            Assert.Empty(connection.ConnectionString);
            Assert.Equal("orcl", connection.Database);
        }
    }
}
