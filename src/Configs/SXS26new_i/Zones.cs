/*
 * Plain data holder for one zone: a name, a description and a Guid ID generated on construction,
 * with no change notification for bindings.
 */
namespace Miviro.UniConfig.Configs.SXS26new_i
{
    using System;

    public class Zones
    {
        #region Constructors and destructors

        public Zones(string name, string description)
        {
            this.ID = Guid.NewGuid();
            this.Name = name;
            this.Description = description;
        }

        #endregion

        #region Properties

        public Guid ID { get; private set; }

        public string Name { get; set; }

        public string Description { get; set; }

        #endregion
    }
}
