// EventNexus.cs and ActionLink.cs import these namespaces but use no type from them; a namespace
// exists only while it holds a type, so each holds a marker.

namespace DevExpress.CodeRush.Common.Paths {
  internal static class NamespaceMarker {
  }
}

namespace DevExpress.CodeRush.Core.Preprocessing {
  internal static class NamespaceMarker {
  }
}

namespace DevExpress.CodeRush.Core.Select {
  internal static class NamespaceMarker {
  }
}

namespace DevExpress.CodeRush.Diagnostics.EventDispatcher {
  internal static class NamespaceMarker {
  }
}

namespace DevExpress.CodeRush.Diagnostics.General {
  internal static class NamespaceMarker {
  }
}

namespace DevExpress.CodeRush.Diagnostics.Messages {
  internal static class NamespaceMarker {
  }
}

namespace DevExpress.ZenmeRix.Platform {
  internal static class NamespaceMarker {
  }
}

namespace DevExpress.ZenmeRix.Region.Markers {
  internal static class NamespaceMarker {
  }
}

namespace DevExpress.ZenmeRix.Text {
  internal static class NamespaceMarker {
  }
}

namespace DevExpress.ZenmeRix.Text.Markers {
  internal static class NamespaceMarker {
  }
}

namespace DevExpress.ZenmeRix.Controls.Utils {
  internal static class NamespaceMarker {
  }
}
