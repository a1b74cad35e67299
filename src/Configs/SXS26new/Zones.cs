/*
 * Plain data entry for a zone: a name, a description and a Guid made per instance, with no change
 * notification.
 */
using System;
using System.ComponentModel;
using System.Windows.Threading;

namespace Miviro.UniConfig.Configs.SXS26new
{
    /// <summary>
    /// Зоны
    /// Zones
    /// </summary>
    public class Zones
    {
        public Guid ID { get; private set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public Zones(string name, string description)
        {
            ID = Guid.NewGuid();

            this.Name = name;
            this.Description = description;
        }
    }
}
