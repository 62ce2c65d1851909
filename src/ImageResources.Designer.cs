using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;

[DebuggerNonUserCode]
[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
internal sealed class ImageResources {
    private static ResourceManager _resourceManager;
    private static CultureInfo _resourceCulture;
    
    internal ImageResources() {
    }
    
    internal static ResourceManager GetResourceManager() {
        if (object.ReferenceEquals(_resourceManager, null)) {
            var temp = new ResourceManager(
                "NServiceBus.Tools.Management.Errors.ReturnToSourceQueue.Resources", 
                typeof(ImageResources).Assembly);
            _resourceManager = temp;
        }
        return _resourceManager;
    }
    
    internal static CultureInfo GetResourceCulture() {
        return _resourceCulture;
    }

    internal static void SetResourceCulture(CultureInfo value) {
        _resourceCulture = value;
    }

    internal static Bitmap GetMessageIcon() {
        var obj = GetResourceManager().GetObject("MA1_16x16x32", _resourceCulture);
        return ((Bitmap)(obj));
    }

    internal static Bitmap GetMessageTypeIcon() {
        var obj = GetResourceManager().GetObject("MA2_16x16x32", _resourceCulture);
        return ((Bitmap) (obj));
    }

    internal static Bitmap GetNamespaceIcon() {
        var obj = GetResourceManager().GetObject("AP7_16x16x32", _resourceCulture);
        return ((Bitmap)(obj));
    }
    
    internal static Bitmap GetDeleteIcon() {
        var obj = GetResourceManager().GetObject("MA3_16x16x32", _resourceCulture);
        return ((Bitmap) (obj));
    }

    internal static Bitmap GetRootIcon() {
        var obj = GetResourceManager().GetObject("_113_UrlDownload_16x16_72", _resourceCulture);
        return ((Bitmap) (obj));
    }
}
