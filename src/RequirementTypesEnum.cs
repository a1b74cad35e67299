/*
 * Request kinds: load or save configuration or serial number, firmware query, new firmware.
 */
namespace Miviro.UniConfig {
  public enum RequirementTypesEnum {
    LoadConfiguration, SaveConfiguration, FwVersionQuery, NewFW, LoadSerialNum, SaveSerialNum
  }
}
