/*
 * Checks that GetHostName.HostName agrees with Environment.MachineName.
 */
using System;
using Xunit;

namespace Braravel.Net.Tests
{
    public class GetHostNameTests
    {
        [Fact]
        public void HostNameIsThisMachine()
        {
            Assert.Equal(Environment.MachineName, GetHostName.HostName());
        }
    }
}
