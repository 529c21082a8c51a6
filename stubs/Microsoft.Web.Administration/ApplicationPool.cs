// STAND-IN for Microsoft.Web.Administration.ApplicationPool, ApplicationPoolCollection and
// ManagedPipelineMode (IIS), NOT the real thing. Each pool is one <add name=... /> element of
// <applicationPools> in the file ServerManager loaded; changes are written by ServerManager.CommitChanges().
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Web.Administration
{
    public enum ManagedPipelineMode
    {
        Integrated = 0,
        Classic = 1
    }

    public class ApplicationPool
    {
        private readonly XElement element;

        internal ApplicationPool(XElement element)
        {
            this.element = element;
        }

        public string Name
        {
            get { return (string)element.Attribute("name"); }
        }

        // A missing attribute reads as the IIS schema default, v4.0.
        public string ManagedRuntimeVersion
        {
            get { return (string)element.Attribute("managedRuntimeVersion") ?? "v4.0"; }
            set { element.SetAttributeValue("managedRuntimeVersion", value); }
        }

        // A missing attribute reads as the IIS schema default, Integrated.
        public ManagedPipelineMode ManagedPipelineMode
        {
            get
            {
                string mode = (string)element.Attribute("managedPipelineMode");
                return String.IsNullOrEmpty(mode) ? ManagedPipelineMode.Integrated : (ManagedPipelineMode)Enum.Parse(typeof(ManagedPipelineMode), mode, true);
            }
            set { element.SetAttributeValue("managedPipelineMode", value.ToString()); }
        }
    }

    public class ApplicationPoolCollection : IEnumerable<ApplicationPool>
    {
        private readonly List<ApplicationPool> pools;

        internal ApplicationPoolCollection(IEnumerable<XElement> elements)
        {
            pools = elements.Select(e => new ApplicationPool(e)).ToList();
        }

        public IEnumerator<ApplicationPool> GetEnumerator()
        {
            return pools.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
