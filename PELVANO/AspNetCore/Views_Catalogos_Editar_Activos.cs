/*
 * Renders a fixed page for the Catalogos/Editar/Activos view: a line break, the ViewData title
 * 'activos' and an h1 with the same text. It reads no route values, model or request data, so its
 * output is identical on every request.
 */
#pragma warning disable 0414
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
#line 1 "/Views/Catalogos/Editar/Activos.cshtml"

#line default
#line hidden
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(AspNetCore.Views_Catalogos_Editar_Activos), @"mvc.1.0.view", @"/Views/Catalogos/Editar/Activos.cshtml")]
namespace AspNetCore {
    /// <summary>
    /// Placeholder page: it only sets the title and writes the heading 'activos'.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"81d6f08e12e6c8b79da968ef4f6a4b5d98b8bad1", @"/Views/Catalogos/Editar/Activos.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"6bc78ef8c0a01cb84f46196d947e31badacf40b4", @"/Views/_ViewImports.cshtml")]
    public class Views_Catalogos_Editar_Activos : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes fixed markup and uses no model. The method contains no await, so warning 1998 is
        /// suppressed.
        /// </summary>
        public async override Task ExecuteAsync()
        {
            // The first literal is the line break that sits before the code block in the .cshtml,
            // at source offset 0 with length 2.
            BeginContext(0, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 2 "/Views/Catalogos/Editar/Activos.cshtml"
  
    // Sets the Title entry in ViewData; the page carries no other data.
    ViewData["Title"] = "activos";

#line default
#line hidden
            // Offset 45 places the heading after the code block in the source. The literal is the
            // h1 with the line breaks around it.
            BeginContext(45, 22, true);
            WriteLiteral("\r\n<h1>activos</h1>\r\n\r\n");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// These five RazorInject properties are assigned by the view engine through their private
        /// setters before the page renders, never by the page itself.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
