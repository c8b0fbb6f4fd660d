/*
 * Checks that the add-in's resources load from its assembly. This covers each property of the
 * generated Resources class, and the icons and trial text read by the two forms' resource
 * managers.
 */
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using SybeRex.OutlookPlugin.ContactManagement_En;
using Xunit;

namespace SybeRex.OutlookPlugIn.Tests
{
    public class ResourcesTests
    {
        [Fact]
        public void EveryResourceTheDesignerClassReadsIsInTheAssembly()
        {
            System.Type resources = typeof(CMSPlugin).Assembly.GetType("SybeRex.OutlookPlugin.ContactManagement_En.Properties.Resources");
            int read = 0;
            // The resource accessors are static and non-public. ResourceManager and Culture are
            // skipped, and the property name serves as the failure message.
            foreach (PropertyInfo property in resources.GetProperties(BindingFlags.Static | BindingFlags.NonPublic))
            {
                if (property.Name != "ResourceManager" && property.Name != "Culture")
                {
                    Assert.True(property.GetValue(null) != null, property.Name);
                    read++;
                }
            }
            Assert.Equal(55, read);
        }

        [Fact]
        public void TheFormsFindTheirIconAndTrialText()
        {
            Assert.IsType<Icon>(new ComponentResourceManager(typeof(ContactDistForm)).GetObject("$this.Icon"));
            ComponentResourceManager trial = new ComponentResourceManager(typeof(TrialMessage));
            Assert.IsType<Icon>(trial.GetObject("$this.Icon"));
            // The label text keeps its {0} format item.
            Assert.Contains("{0}", trial.GetString("labelTrialInfo.Text"));
        }
    }
}
