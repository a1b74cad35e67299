/*
 * Plain holder for one zone's name and description, with a Guid created per instance; GetZones
 * numbers zones by their list position.
 */
using System;

namespace Miviro.UniConfig.Configs.SXS26new_2x
{
    public class Zones
    {
        public Guid ID { get; private set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public Zones(string name, string description)
        {
            this.ID = Guid.NewGuid();
            this.Name = name;
            this.Description = description;
        }
    }
}
