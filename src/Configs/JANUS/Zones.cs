/*
 * Holds a zone name and description with a new Guid ID per instance; neither property raises
 * change notifications.
 */
using System;

namespace Miviro.UniConfig.Configs.JANUS {
    public class Zones {

        public Guid ID { get; private set; }

        public Zones(string name, string description) {

            ID = Guid.NewGuid();
            Name = name;
            Description = description;
        }

        public string Name {
            get;
            set;
        }

        public string Description {
            get;
            set;
        }
    }
}
