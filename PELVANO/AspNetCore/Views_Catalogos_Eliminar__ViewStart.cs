/*
 * Runs before every view under /Views/Catalogos/Eliminar and sets Layout to null, so those views
 * render without any shared layout. It writes no output of its own.
 */
using Microsoft.AspNetCore.Mvc.Rendering;

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(AspNetCore.Views_Catalogos_Eliminar__ViewStart), @"mvc.1.0.view", @"/Views/Catalogos/Eliminar/_ViewStart.cshtml")]
namespace AspNetCore
{
    #line hidden
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;

    #line default
    #line hidden
    /// <summary>
    /// SHA1 checksums of this template and of _ViewImports, which the Razor runtime can compare
    /// against the files to tell whether either one has changed.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"cde72bed8f853aea2f9a701d77fb85d95e9b7634", @"/Views/Catalogos/Eliminar/_ViewStart.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"6bc78ef8c0a01cb84f46196d947e31badacf40b4", @"/Views/_ViewImports.cshtml")]
    public class Views_Catalogos_Eliminar__ViewStart : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
#line 1 "/Views/Catalogos/Eliminar/_ViewStart.cshtml"
  
    // A null layout here overrides any layout set by a _ViewStart higher in the folder tree,
    // because the nearest _ViewStart runs last.
    Layout = null;

#line default
#line hidden
        }
        #pragma warning restore 1998
        /// <summary>
        /// The Razor page activator fills these helper properties before ExecuteAsync runs.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<dynamic> Html { get; private set; }
    }
}
