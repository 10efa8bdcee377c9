/*
 * Renders a generic catalog page whose resource name and id come from the route; the C# side
 * writes only a table shell and a script with those two values embedded as JavaScript string
 * content. On load, the script's cargatabla posts {recurso, id} to /catalogos/Catalogs/ and titles
 * the page from a fixed map of resource names. It then builds a DataTables grid whose columns and
 * rows both come from the response. The response's permission row hides the insert, edit and
 * delete controls through an injected stylesheet, and redirect_post_alt carries the QR download by
 * posting the table rows to a new tab.
 */
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.Localization;

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(AspNetCore.Views_Catalogos_Index), @"mvc.1.0.view", @"/Views/Catalogos/Index.cshtml")]
namespace AspNetCore
{
    #line hidden
    using System;
    using System.Text.Encodings.Web;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Razor.TagHelpers;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.ViewFeatures.Buffers;
    #line 1 "/Views/Catalogos/Index.cshtml"
    using System.Security.Claims;

    #line default
    #line hidden
    #line 6 "/Views/_ViewImports.cshtml"
    using PELVANO;

    #line default
    #line hidden
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"e6294f1ca63ae83b95961d476c3f8a15fd6f7a0f", @"/Views/Catalogos/Index.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"6bc78ef8c0a01cb84f46196d947e31badacf40b4", @"/Views/_ViewImports.cshtml")]
    public class Views_Catalogos_Index : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the page in order, as literal chunks interleaved with the encoded route values.
        /// Each BeginContext/EndContext pair brackets one write with its position and length in the
        /// template and a flag saying whether it is literal text.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            BeginContext(0, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 2 "/Views/Catalogos/Index.cshtml"
  
    ViewData["Title"] = "Index";
    // Both route values must be present, because ToString is called on them directly. A route
    // without name or id therefore fails here, before any output beyond the leading newline.
    string name = ViewContext.RouteData.Values["name"].ToString();
    string id = ViewContext.RouteData.Values["id"].ToString();

#line default
#line hidden
            // Static markup: an empty page-title heading that the script fills in later, and an
            // empty #example table that DataTables populates from the server response.
            BeginContext(179, 1157, true);
            WriteLiteral(@"<style>
    .toolbar {
        /*float: left;*/
    }
</style>
<div class=""card"">
	<div class=""card-body"">
		<h1 class=""page-title""></h1>
		<br />

		<table id=""example"" class=""table display table-bordered table-striped compact"" width=""100%""></table>

	</div>
</div>

<script>


$(document).on(""click"", "".clsseditar"", function (e) {

    //var tr = $(this).parent().parent();
    //var td = $(tr).find(""td"").get(0);
    //var id = $(td).html();
    //var layoud = $(tr).find(""input:hidden[name=layoud]"").val();
    //show_modal('/Catalogos/Editar/' + layoud + '/' + id, 3);

    var table = $('#example').DataTable();

    var data = table
        .rows()
        .data();


});

$(document).ready(function() {
    cargatabla();
});

	$(document).on(""click"", "".codigoqr"", function (e) {

		var data = $('#example').DataTable().rows().data();
		var parmun = data.toArray();
		var datos = { info: JSON.stringify(parmun) };
		redirect_post_alt('/Descargarzip/Comprimirimgcodqr', dato");
            // Opens the JS object sent to the server; the following writes close the recurso
            // string, add the id and close the object.
            WriteLiteral("s, true)\r\n\t});\r\n\r\n\r\n    function cargatabla() {\r\n        var baseurl = \"/catalogos/Catalogs/\";\r\n        var datosdat = { \"recurso\": \"");
            EndContext();
            BeginContext(1337, 7, false);
#line 50 "/Views/Catalogos/Index.cshtml"
                            // JavaScriptEncoder escapes the value for a JavaScript string, so a
                            // quote or backslash in the route value becomes an escape sequence
                            // instead of ending the literal that the surrounding writes open and
                            // close.
                            WriteLiteral(JavaScriptEncoder.Default.Encode(name));

#line default
#line hidden
            EndContext();
            BeginContext(1344, 10, true);
            WriteLiteral("\", \"id\": \"");
            EndContext();
            BeginContext(1355, 3, false);
#line 50 "/Views/Catalogos/Index.cshtml"
                                      // Same encoding for id; the result is datosdat = {
                                      // "recurso": name, "id": id }, which cargatabla posts as it
                                      // stands.
                                      WriteLiteral(JavaScriptEncoder.Default.Encode(id));

#line default
#line hidden
            EndContext();
            BeginContext(1358, 29, true);
            WriteLiteral("\"};\t\t\r\n\t\t\tvar recursonsme = \"");
            EndContext();
            BeginContext(1388, 7, false);
#line 51 "/Views/Catalogos/Index.cshtml"
                           // name is written a second time, into recursonsme, the key that the
                           // title map below compares against.
                           WriteLiteral(JavaScriptEncoder.Default.Encode(name));

#line default
#line hidden
            EndContext();
            BeginContext(1395, 2744, true);
            // Resource names with an entry in this chain get a fixed Spanish title, and any other
            // name falls through to ucwords. For example, 'ubicacion_activos' shows 'Ubicación de
            // Activos', while an unmapped 'proveedores' shows 'Proveedores'.
            WriteLiteral("\";\r\n\t\t\t var titulocat = \"\";\r\n        if (recursonsme == \'ubicacion_activos\') {\r\n            titulocat = \"Ubicación de Activos\";\r\n        }else  if (recursonsme == \'categorias\') {\r\n            titulocat = \"Tipos de Activos\";        \r\n\t\t} else if (recursonsme == \'usuarios\') {\r\n            titulocat = \"Colaboradores\";        \r\n        }else  if (recursonsme == \'categorias\') {\r\n\t\t\ttitulocat = \"Tipos de Activos\";\r\n\t\t} else if (recursonsme == \'misactivos\') {\r\n\t\t\ttitulocat = \"Mis Activos\";\r\n\t\t} else if (recursonsme == \'activosasignados\') {\r\n            titulocat = \"Nuevos Activos\";        \r\n        }else if (recursonsme == \'misactivos_colaborador\') {\r\n            titulocat = \"Activos de mis Colaboradores\";        \r\n        }else if (recursonsme == \'transferencias_entrada\') {\r\n            titulocat = \"Transferencias de Entrada\";        \r\n        }else if (recursonsme == \'rechazados\') {\r\n            titulocat = \"Asignaciones Rechazadas\";        \r\n        }else if (recursonsme == \'transferencia_salida\') {\r\n            ");
            // Only a response with status 1 builds the grid; encabezado must be a DataTables
            // columns array and contenido the row data that matches it.
            WriteLiteral("titulocat = \"Transferencia de Salida\";        \r\n        }else if (recursonsme == \'tranasferencia_rechazada\') {\r\n            titulocat = \"Transferencias Rechazadas\";        \r\n        }else if (recursonsme == \'autorizar\') {\r\n            titulocat = \"Bajas por Autorizar\";        \r\n        }else if (recursonsme == \'bajas_transito\') {\r\n            titulocat = \"Bajas en Transito\";        \r\n        }else if (recursonsme == \'bajas_rechazadas\') {\r\n            titulocat = \"Bajas Rechazadas\";        \r\n\t\t} else if (recursonsme == \'alta_transito\') {\r\n\t\t\ttitulocat = \"Asignaciones en Transito\";\r\n\t\t}else if (recursonsme == \'departamentosxlocacion\') {\r\n            titulocat = \"Departamentos por Responsable\";        \r\n        }else {\r\n            titulocat = ucwords(recursonsme);\r\n        }\r\n\t\t$(\".page-title\").text(titulocat);\r\n\r\n\t\tpostInfo(baseurl, datosdat, function (info) {\r\n        if (info[\"status\"] == 1) {\r\n\r\n\r\n            var encabezado = info[\"info\"][\"encabezado\"];\r\n            var contenido = info[\"info\"][\"contenido\"]");
            // The Ingresar button opens the insert form in a modal at
            // /Catalogos/Insertar/{name}/{id}; the 3 is passed to show_modal unchanged.
            WriteLiteral(";\r\n\r\n          \r\n            var table = $(\'#example\').DataTable({\r\n                responsive: true,\r\n                lengthChange: false,\r\n                data: contenido,\r\n                //\"dom\": \'<\"toolbar\">frtip\',\r\n                dom: \'Bfrtip\',\r\n                \"columns\": encabezado,\r\n                \"language\": {\r\n                    \"url\": \"//cdn.datatables.net/plug-ins/1.10.19/i18n/Spanish.json\"\r\n                },\r\n                buttons: [\r\n                    {\r\n                        text: \'Ingresar\',\r\n                        className:\'clssinsertar btn-secondary\',\r\n                        action: function () {\r\n                            show_modal(\'/Catalogos/Insertar/");
            EndContext();
            BeginContext(4140, 7, false);
#line 199 "/Views/Catalogos/Index.cshtml"
                                                                         WriteLiteral(JavaScriptEncoder.Default.Encode(name));

#line default
#line hidden
            EndContext();
            BeginContext(4147, 1, true);
            WriteLiteral("/");
            EndContext();
            BeginContext(4149, 3, false);
#line 199 "/Views/Catalogos/Index.cshtml"
                                                                              WriteLiteral(JavaScriptEncoder.Default.Encode(id));

#line default
#line hidden
            EndContext();
            BeginContext(4152, 3353, true);
            // The permission row is info.permisos.info[0], and each flag goes through parseInt, so
            // "0" and 0 both count as denied. A denied flag appends a display:none rule for that
            // action's CSS class to a single style element. That rule hides the matching buttons
            // in every row, including rows drawn later by paging.
            WriteLiteral(@"',3);
                        }
					},
					//{
					//	text: 'COD. QR',
					//	className: 'codigoqr btn-info',

					//},
                    //'copyHtml5',
                    'excelHtml5'
                    //'csvHtml5',
                    //'pdfHtml5'
                ],                
                ""order"": [
                    //[2, 'asc']
                ],
               


            });

          
			var permiso = info[""permisos""][""info""][0];
            //    ver: 1, eliminar: 0, agregar: 0, editar: 0
            //ver: 1, eliminar: 0, agregar: 0, editar: 0
            var hoja = document.createElement('style');
            if (parseInt(permiso['agregar']) == 0) {
                hoja.innerHTML += "".clssinsertar{display: none!important;}"";
            }
            if (parseInt(permiso['editar']) == 0) {
                hoja.innerHTML += "".clsseditar{display: none!important;}"";
            }
            if (parseInt(permiso['eliminar']) == 0) {
            ");
            // When edit and delete are both denied, the column whose name is Acciones in
            // encabezado is hidden; the second false skips recalculating column widths. The style
            // element is appended only after all rules are added. With any status other than 1, no
            // grid is built and the server's info text is shown in an error toast.
            WriteLiteral(@"    hoja.innerHTML += "".clsseliminar{display: none!important;}"";
            }
            if (parseInt(permiso['eliminar']) == 0 && parseInt(permiso['editar']) == 0) {
                //$('#' + ntable).bootstrapTable('hideColumn', 'Acciones');
               
                var table = $('#example').DataTable();
                //table.column('Acciones:name').visible(false);
                //var index = table.columns().names().indexOf('Acciones');
               
                //table.column('Acciones').visible(false);
                var names = table.rows().data();
                var allData = table.columns().data();//informacion de las columnas array de datos
                var columnas = table.settings().init().columns;
                var columnaotro = table.column('Acciones:name').index();// numero de la columna posicion
                table.column('Acciones:name').visible(false, false); //ocultar con nombre de columna
                //table.column('Estatus:name').visible(false, ");
            // ucwords upper-cases a lowercase letter, including à to ü, at the start of the string
            // or after whitespace: 'mis activos' becomes 'Mis Activos', but an underscore is not
            // whitespace, so 'mis_activos' becomes 'Mis_activos'. redirect_post_alt defaults to an
            // empty parameter object and to a new tab, and posts as multipart/form-data.
            WriteLiteral(@"false); //ocultar con nombre de columna
                //table.columns.adjust().draw(false);

                //var columnacc = table.column(':contains(Acciones)');

           
            }

            document.body.appendChild(hoja);
        } else {

            msgnew("""", ""toast-top-full-width"", 6000);
            Command: toastr[""error""](info[""info""], """");
        }
    });
	}
	function ucwords(oracion){
    return oracion.replace(/^([a-z\u00E0-\u00FC])|\s+([a-z\u00E0-\u00FC])/g, function($1){
       return $1.toUpperCase(); 
    });
    }

	function redirect_post_alt(purl, pparameters, in_new_tab) {
		pparameters = (typeof pparameters == 'undefined') ? {} : pparameters;
		in_new_tab = (typeof in_new_tab == 'undefined') ? true : in_new_tab;

		var form = document.createElement(""form"");
		$(form).attr(""id"", ""reg-form"").attr(""name"", ""reg-form"").attr(""action"", purl).attr(""method"", ""post"").attr(""enctype"", ""multipart/form-data"");
		if (in_new_tab) {
			$(form).attr(""target"", ""_");
            // Each parameter becomes a text input named by its key; the temporary form is
            // submitted and removed at once. The .codigoqr handler uses this to post all table
            // rows as JSON under info to a new tab.
            WriteLiteral("blank\");\r\n\t\t}\r\n\t\t\r\n\t\t$.each(pparameters, function (key) {\r\n\t\t\r\n\t\t\t$(form).append(\"<input type=\'text\' name=\'\" + key + \"\' value=\'\" + this + \"\' />\");\r\n\t\t});\r\n\t\tdocument.body.appendChild(form);\r\n\t\tform.submit();\r\n\t\tdocument.body.removeChild(form);\r\n\r\n\t\treturn false;\r\n\t}\r\n</script>\r\n\r\n");
            EndContext();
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
#pragma warning restore 1591
