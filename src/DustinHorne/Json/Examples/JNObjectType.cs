/*
 * Marks an example object as a base class (0) or a subclass (1).
 */
using DustinHorne.Json;
using DustinHorne.Json.Examples;

namespace DustinHorne.Json.Examples {
  public enum JNObjectType {
    BaseClass,
    SubClass
  }
}
