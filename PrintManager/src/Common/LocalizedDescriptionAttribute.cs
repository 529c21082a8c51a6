using System;
using System.ComponentModel;
using System.Resources;

namespace PrintManager.Common
{
    /// <summary>
    /// A Description read from a resource by its key, so the readers of DescriptionAttribute
    /// (EnumExtensions.GetDescription, Described&lt;T&gt;) find the localized text.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class LocalizedDescriptionAttribute : DescriptionAttribute
    {
        private readonly ResourceManager _resourceManager;
        private readonly string _resourceKey;

        public LocalizedDescriptionAttribute(string resourceKey, Type resourceType)
        {
            _resourceManager = new ResourceManager(resourceType);
            _resourceKey = resourceKey;
        }

        public override string Description
        {
            get
            {
                // A key with no text gives the key itself, as a missing description does.
                string description = _resourceManager.GetString(_resourceKey);
                return string.IsNullOrEmpty(description) ? _resourceKey : description;
            }
        }
    }
}
