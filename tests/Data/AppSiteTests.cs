using System;
using System.IO;
using System.Xml;
using OBMEVAN.ConfigManager;
using OBMEVAN.Model;
using Xunit;

namespace OBMEVAN.Tests.Data
{
    public class AppSiteTests
    {
        [Fact]
        public void NodeWrittenIsInTheFileAndAMissingNodeReadsEmpty()
        {
            AppSite.Instance.SetNodeValue("Caption", "Front door");
            XmlDocument file = new XmlDocument();
            file.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AppSite.xml"));
            Assert.Equal("Front door", file.DocumentElement["Caption"].InnerText);
            Assert.Equal("Front door", AppSite.Instance.GetNodeValueByName("Caption"));
            Assert.Equal("", AppSite.Instance.GetNodeValueByName("NoSuchNode"));
        }

        [Fact]
        public void DataTypeFollowsTheSetting()
        {
            AppSite.Instance.SetNodeValue("DataType", "Access");
            Assert.Equal(DataType.Access, AppSite.Instance.DataType);
            AppSite.Instance.SetNodeValue("DataType", "SqlServer");
            Assert.Equal(DataType.SqlServer, AppSite.Instance.DataType);
        }
    }
}
