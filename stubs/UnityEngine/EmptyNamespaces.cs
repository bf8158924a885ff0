// Stand-in for the UnityEngine.UI, UnityEngine.Events and UnityEngine.EventSystems namespaces (Unity engine): src only names them in using lines.
namespace UnityEngine.UI { }
namespace UnityEngine.Events { }
namespace UnityEngine.EventSystems { }
