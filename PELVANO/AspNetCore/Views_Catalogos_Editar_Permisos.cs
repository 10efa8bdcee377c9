/*
 * Renders the "Editar Permisos" modal. The model is serialized to JSON, the header and a form
 * holding a permissions table are written as static markup, and the JSON is embedded raw into a
 * script that fills the selects and table rows in the browser. ExecuteAsync writes everything in
 * document order, and the form is produced through the form tag helpers, whose child content is
 * the lambda that writes the table markup. On "Aceptar" the script reads the table back into an
 * array and sends it, with the selected tipo and referencia, to /catalogos/UpdateDatosPermisos/4.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(AspNetCore.Views_Catalogos_Editar_Permisos), @"mvc.1.0.view", @"/Views/Catalogos/Editar/Permisos.cshtml")]
namespace AspNetCore
{
    #line hidden
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
#line 1 "D:\source\repos\Sca2\SCAH4T\PELVANO.Views\Catalogos\Editar\Permisos.cshtml"
using Newtonsoft.Json;

#line default
#line hidden
    using Microsoft.AspNetCore.Html;
    using Microsoft.AspNetCore.Mvc.Razor;
    using Microsoft.AspNetCore.Mvc.TagHelpers;
    using Microsoft.Extensions.Configuration;
    using System.Data.SqlClient;
    using Microsoft.AspNetCore.Http;
    using Newtonsoft.Json.Linq;
    using Microsoft.Extensions.Primitives;

    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"c5a90e49b0b798a6ba2e2ce0113233cfeab161e1", @"/Views/Catalogos/Editar/Permisos.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"6bc78ef8c0a01cb84f46196d947e31badacf40b4", @"/Views/_ViewImports.cshtml")]
    public class Views_Catalogos_Editar_Permisos : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        /// <summary>
        /// Shared by every render of this page; both are added to the form element, giving it
        /// id="formingresar" and runat="server", and are written as-is because they are HtmlString
        /// values.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("id", new global::Microsoft.AspNetCore.Html.HtmlString("formingresar"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("runat", new global::Microsoft.AspNetCore.Html.HtmlString("server"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        #line hidden
        #pragma warning disable 0169
        private string __tagHelperStringValueBuffer;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// One runner per page instance; RunAsync executes the tag helpers attached to whichever
        /// execution context is current.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Created on first access and reused afterwards. Begin and End push and pop execution
        /// contexts on it, so every Begin must be matched by an End before the next tag helper
        /// element starts.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                if (__backed__tagHelperScopeManager == null)
                {
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// Both helpers are created for the single form element and run together on its context.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper;
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper;
        #pragma warning restore 1998
        /// <summary>
        /// These properties are filled through RazorInject before ExecuteAsync runs; Html is used
        /// below to write the JSON without encoding.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
        #pragma warning restore 0169
        /// <summary>
        /// The literal text is split around Html.Raw so that the serialized model lands exactly in
        /// the statement "var data = ...;" inside the script block.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // With no model passed, Model is null and SerializeObject gives "null", so data is
            // null in the browser and the script's first read of data["edit"] throws.
            object model = this.Model;
            
            #line 5 "D:\source\repos\Sca2\SCAH4T\PELVANO.Views\Catalogos\Editar\Permisos.cshtml"
      
        string bjson = JsonConvert.SerializeObject(model, new JsonSerializerSettings { StringEscapeHandling = StringEscapeHandling.EscapeHtml });
        ViewData["Title"] = "Permisos";

#line default
#line hidden
            BeginContext(167, 334, true);
            WriteLiteral(@"
<div class=""modal-header"">
    <h4 class=""modal-title"" id=""myLargeModalLabel"">Editar Permisos</h4>
    <button type=""button"" class=""close"" data-dismiss=""modal"" aria-hidden=""true"">×</button>
</div>

<div class=""modal-body"">
    <div id=""bodycontent"">
        <div class=""col-xs-12 col-sm-12 col-md-12 col-lg-12"">
            ");
            EndContext();
            BeginContext(501, 3900, false);
            // The lambda is the form's child content. It is not run here but when the runner or
            // SetOutputContentAsync asks for it, so its writes go to the tag helper's buffer
            // instead of straight to the page.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("form", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "c5a90e49b0b798a6ba2e2ce0113233cfeab161e15002", async() => {
                BeginContext(540, 2129, true);
                // Tipo is required from the start (class obligatorios). The perfil and usuarios
                // blocks start hidden and only gain that class when the tipo change handler shows
                // them. recurso_0 is an invisible template select whose options are cloned into
                // every row.
                WriteLiteral(@"
                <div class=""form-body"">
                    <div class=""row"">
                        <div class=""col-sm-12"">
                            <div class=""form-group fg-line form-group-imporant"">
                                <label for=""inputName"">Tipo</label>
                                <select class=""form-control obligatorios"" title='seleccione' id=""tipo"" data-campos=""tipo""></select>
                            </div>
                        </div>
                        <div class=""col-sm-12 hide"">
                            <div class=""form-group fg-line form-group-imporant"">
                                <label for=""inputName"">Perfil</label>
                                <select class=""form-control "" title='seleccione' id=""perfil"" data-campos=""perfil""></select>
                            </div>
                        </div>
                        <div class=""col-sm-12 hide"">
                            <div class=""form-group fg-line form-group-imporant"">
     ");
                WriteLiteral(@"                           <label for=""inputName"">Usuarios</label>
                                <select class=""form-control "" title='seleccione' id=""usuarios"" data-campos=""usuarios""></select>
                            </div>
                        </div>
                        <select id=""recurso_0"" style=""visibility:hidden""></select>

                        <div class=""col-md-12"">
                            <table id=""tabledp"" class=""table table-hover table-striped"">
                                <thead>
                                    <tr>
                                        <th>Recurso</th>
                                        <th>Consultar</th>
                                        <th>Agregar</th>
                                        <th>Editar</th>
                                        <th>Eliminar</th>
                                        <th>Denegar</th>
                                        <th>Borar</th>
                                    </tr>
  ");
                WriteLiteral(@"                              </thead>
                                <tbody>
");
                EndContext();
                BeginContext(3660, 734, true);
                WriteLiteral(@"                                </tbody>
                            </table>
                            <button id=""agregar"" style=""position:absolute;right:5px;margin:0;"" class=""btn btn-info""><span class=""glyphicon glyphicon-plus""></span>  Agregar</button>
                            <br>
                            <br>




                        </div>
                    </div>


                    <input type=""hidden"" value=""insertDatos"" data-campos=""nreporte"" id=""nreporte"">
                    <input type=""hidden"" value=""permisosusers"" data-campos=""miconsulta"" id=""perfiles"">
                    <input type=""hidden"" value=""4"" data-campos=""RECURSO"" id=""permisosusers"">
                </div>
            ");
                EndContext();
            }
            );
            // RenderAtEndOfFormTagHelper appends, just before the closing form tag, any content
            // that other helpers registered for the end of the form.
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper);
            // Added after the helpers, so these attributes appear on the rendered form tag
            // together with whatever the helpers add.
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_0);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_1);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // When no helper replaced the content, the child lambda runs here so the table markup
            // still ends up inside the form.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // Pops the form's context; this must happen before any later tag helper element calls
            // Begin.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            EndContext();
            BeginContext(4401, 385, true);
            WriteLiteral(@"
        </div>
    </div>


</div>
<div class=""row"" id=""contenedor""></div>
<div class=""modal-footer"" id=""footercontent"">
    <button type=""button"" data-dismiss=""modal"" class=""btn btn-default"" id=""cerrardet"">Cerrar</button>
    <button type=""button"" class=""btn btn-success"" id=""sent"">Aceptar</button>
</div>

<script>

$(document).ready(function () {
        var data = ");
            EndContext();
            BeginContext(4787, 20, false);
            // Html.Raw keeps the JSON as a JavaScript literal; HTML encoding would turn its quotes
            // into &quot; and break the script. The EscapeHtml setting used at serialization is
            // the only escaping the value gets.
            Write(Html.Raw(bjson));
            EndContext();
            BeginContext(4807, 9010, true);
            // The ready callback expects data to contain tipos_internos, perfilesactivos,
            // usuariosactivos, recursosactivos and edit, each with an info array. edit.info must
            // hold at least one record, because tipo and id_referencia are read from its first
            // element; an empty array makes that read throw and stops the rest of the callback.
            // The delayed change() runs the tipo handler after 500 ms so that the block matching
            // the stored tipo is shown. Tipo 1 puts id_referencia into usuarios, and any other
            // value puts it into perfil.
            WriteLiteral(@";
        console.log(data[""edit""][""info""]);

        fillinputselectoption(data['tipos_internos']['info'], 'tipo', 'id', 'nombre', true, true);
        fillinputselectoption(data['perfilesactivos']['info'], 'perfil', 'id', 'nombre', true, true);
        fillinputselectoption(data['usuariosactivos']['info'], 'usuarios', 'id', 'nombre', true, true);
    fillinputselectoption(data['recursosactivos']['info'], 'recurso_0', 'id', 'nombre', true, true);
        $('.check').iCheck({
                checkboxClass: 'icheckbox_minimal-blue ',
                radioClass: 'iradio_square',
                increaseArea: '20%' // optional
        });
    var tipo_asignacion = data[""edit""][""info""][0]['tipo'];
    var id_referencia=data[""edit""][""info""][0]['id_referencia'];
    $(""#tipo"").val(tipo_asignacion);
    setTimeout(function () {
        $(""#tipo"").change();
    }, 500);
        
    if (tipo_asignacion == 1) {
        $(""#usuarios"").val(id_referencia);
    } else {
        $(""#perfil"").val(id_re");
            // Builds one row per stored record. The record id becomes the row id, the suffix of
            // every control id and the hidden pid value, so loaded rows send their own id as pid
            // while rows added with Agregar send 0.
            WriteLiteral(@"ferencia);
    }
                    var cont = data[""edit""][""info""].length					
					for(var i=0;i<cont;i++){
							
						var ID=data[""edit""][""info""][i]['id'];
						$('#tabledp > tbody:last').append('\
					<tr id='+ID+' data-index='+ID+'>\
						<td><input type=""hidden"" name=""pid"" value=""'+ ID + '""><select class=""form-control obligatorios"" name=""recurso"" id=""recurso_'+ ID + '""></select></td>\
                            <td><input type=""checkbox"" id=""checkcon_'+ ID + '"" class=""check "" name=""checkcon"" data-campos=""checkcon"" checked/></td>\
                            <td><input type=""checkbox"" id=""checkadd_'+ ID + '"" class="" check "" name=""checkadd"" data-campos=""checkadd"" checked/></td>\
                            <td><input type=""checkbox"" id=""checkedit_'+ ID + '"" class="" check "" name=""checkedit"" data-campos=""checkedit"" checked/></td>\
                            <td><input type=""checkbox"" id=""checkdelet_'+ ID + '"" class=""check "" name=""checkdelet"" data-campos=""checkdelet"" checked/></td>\
   ");
            // Options are cloned from recurso_0 before the stored recurso is selected, because
            // setting the value first would find no matching option. Every box except Denegar is
            // created checked, and Booleanr then sets each one from its stored flag.
            WriteLiteral(@"                         <td><input type=""checkbox"" id=""checkdeny_'+ ID + '"" class=""check "" name=""checkdeny"" data-campos=""checkdeny"" /></td>\
                            <td><button  class=""clsEliminarFila btn btn-default""> <i class=""glyphicon glyphicon-remove""></i></button></td>\
                        </tr>');
						
						$(""#recurso_0 option"").clone().prependTo(""#recurso_""+ID+"""");
						



						var recurso=data[""edit""][""info""][i]['idRecursos'];
						var checkden=Booleanr(data[""edit""][""info""][i]['denegar']);
						var checkcon=Booleanr(data[""edit""][""info""][i]['consultar']);
						var checkadd=Booleanr(data[""edit""][""info""][i]['agregar']);
						var checkedit= Booleanr(data[""edit""][""info""][i]['editar']);
                        var checkdelet = Booleanr(data[""edit""][""info""][i]['eliminar']);
                        
											
						$(""#recurso_""+ID).val(recurso); 
						$(""#checkdeny_""+ID).prop(""checked"", checkden); 
						$(""#checkcon_""+ID).prop(""checked"", checkcon); 
						$(""#chec");
            // The checked states are set before iCheck runs, so the styled boxes start with them;
            // iCheck is run again after every appended row because the setup at the top ran before
            // any row existed. The tipo handler hides both blocks and strips obligatorios from
            // both, then shows and requires only one: usuarios when tipo parses to 1, and perfil
            // otherwise, including NaN from an empty selection.
            WriteLiteral(@"kadd_""+ID).prop(""checked"", checkadd);  
						$(""#checkedit_""+ID).prop(""checked"", checkedit); 
						$(""#checkdelet_""+ID).prop(""checked"", checkdelet); 
						 
						//$(""#perfil"").val(perfiles); 
						$('.check').iCheck({
                checkboxClass: 'icheckbox_minimal-blue ',
                radioClass: 'iradio_square',
                increaseArea: '20%' // optional
        });

					

					}

});





    $(""#tipo"").change(function () {
        var tipo = parseInt($(""option:selected"", this).val());
        var divperfil = $(""#perfil"").parent().parent();
        var divusuarios = $(""#usuarios"").parent().parent();
        $(divperfil).hide();
        $(divusuarios).hide();
        $(""#perfil"").removeClass(""obligatorios"");
        $(""#usuarios"").removeClass(""obligatorios"");
        if (tipo === 1) {
            $(divusuarios).show();
            $(""#usuarios"").addClass(""obligatorios"");
        } else {
            $(divperfil).show();
            $(""#perfil"").addClass(""ob");
            // The delete handler is bound on document, so it also covers rows appended later.
            // parents().get(2) is the tbody and get(1) is the row (button, td, tr, tbody). When
            // only one row is left the user must confirm: Cancel keeps the row, and OK removes it
            // after a 500 ms fade. The new-row counter starts at 1000 and is incremented before
            // use, so the first added row gets 1001.
            WriteLiteral(@"ligatorios"");
        }
        console.log(tipo);
    });
    $(document).on('click', '.clsEliminarFila', function () {
        var objCuerpo = $(this).parents().get(2);
        if ($(objCuerpo).find('tr').length == 1) {
            if (!confirm('Esta es el única fila de la lista no se puede eliminar')) {
                return false;
            }
        }
        var objFila = $(this).parents().get(1);
        $(objFila).animate({ 'opacity': 0 }, 500, function () {
            $(this).remove();
        });
        return false;
    });

    var ID = 1000;
    $(""#agregar"").click(function (e) {
        ID++;
        $('#tabledp > tbody:last').append('\
        <tr id='+ ID + ' data-index=' + ID + '>\
            <td><input type=""hidden"" name=""pid"" value=""0""><select class=""form-control obligatorios"" name=""recurso"" id=""recurso_'+ ID + '""></select></td>\
            <td><input type=""checkbox"" id=""checkcon_'+ ID + '"" class=""check "" name=""checkcon"" data-campos=""checkcon"" checked/></td>\
");
            // preventDefault is needed because this button has no type and sits inside the form,
            // so a click would otherwise submit it.
            WriteLiteral(@"            <td><input type=""checkbox"" id=""checkadd_'+ ID + '"" class="" check "" name=""checkadd"" data-campos=""checkadd"" checked/></td>\
            <td><input type=""checkbox"" id=""checkedit_'+ ID + '"" class="" check "" name=""checkedit"" data-campos=""checkedit"" checked/></td>\
            <td><input type=""checkbox"" id=""checkdelet_'+ ID + '"" class=""check "" name=""checkdelet"" data-campos=""checkdelet"" checked/></td>\
            <td><input type=""checkbox"" id=""checkdeny_'+ ID + '"" class=""check "" name=""checkdeny"" data-campos=""checkdeny"" /></td>\
            <td><button  class=""clsEliminarFila btn btn-default""> <i class=""glyphicon glyphicon-remove""></i></button></td>\
        </tr>');
        $(""#recurso_0 option"").clone().prependTo(""#recurso_"" + ID + """");

        $('.check').iCheck({
            checkboxClass: 'icheckbox_minimal-blue ',
            radioClass: 'iradio_square',
            increaseArea: '20%' // optional
        });


        e.preventDefault();
    });


    function leerdatostabla() ");
            // leerdatostabla returns one object per row whose recurso select is non-empty and
            // skips rows with no recurso. A box counts as 1 only when checked: for an unticked box
            // the :checked filter matches nothing, prop returns undefined and the ternary gives 0.
            // Example with tipo 1 and usuario 5: a row with pid 0, recurso 7 and only Consultar
            // and Agregar ticked yields {tipo:1, referencia:'5', id:'0', recurso:'7', checkcon:1,
            // checkadd:1, checkedit:0, checkdelet:0, checkdeny:0}.
            WriteLiteral(@"{

        var DATA = [];
        var dates = [];
        var TABLA = $(""#tabledp > tbody > tr"");
        var tipo = parseInt($('#tipo option:selected').val());
        var perfil = $('#perfil').val();
        var usuarios = $('#usuarios').val();

        var referencia = """";
        if (tipo === 1) {
            referencia = usuarios;
        } else {
            referencia = perfil;
        }

        TABLA.each(function () {
            var id = $.trim($(this).find(""input[name=pid]"").val());

            var recurso = $.trim($(this).find(""select[name=recurso]"").val());
            var checkcon = $(this).find(""input:checkbox[name=checkcon]:checked"").prop(""checked"") ? 1 : 0;
            var checkadd = $(this).find(""input:checkbox[name=checkadd]:checked"").prop(""checked"") ? 1 : 0;
            var checkedit = $(this).find(""input:checkbox[name=checkedit]:checked"").prop(""checked"") ? 1 : 0;
            var checkdelet = $(this).find(""input:checkbox[name=checkdelet]:checked"").prop(""checked"") ?");
            // Aceptar works out tipo and referencia the same way and sends them with the row
            // array, with nreporte and miconsulta both set to updateDatosPermisos and RECURSO set
            // to 4. insert_catalogo is called only when inputvacios, given every .obligatorios
            // element, returns true. That set covers tipo, each row's recurso select and whichever
            // of perfil or usuarios is currently required. Otherwise an error toast is shown and
            // nothing is sent.
            WriteLiteral(@" 1 : 0;
            var checkdeny = $(this).find(""input:checkbox[name=checkdeny]:checked"").prop(""checked"") ? 1 : 0;
            var item = {};
            if (recurso !== '') {
                item['tipo'] = tipo;
                item['referencia'] = referencia;
                item ['id'] = id;
                item['recurso'] = recurso;
                item['checkcon'] = checkcon;
                item['checkadd'] = checkadd;
                item['checkedit'] = checkedit;
                item['checkdelet'] = checkdelet;
                item['checkdeny'] = checkdeny;
                DATA.push(item);
            }
        });
        return DATA;
    }

    $('#sent').on('click', function (e) {
        var datosarray = leerdatostabla();
        console.log(datosarray);
        var tipo =  parseInt($('#tipo option:selected').val());
        var perfil = $('#perfil').val();
        var usuarios = $('#usuarios').val();

        var referencia = """";
        if (tipo === 1) {
            ");
            // Booleanr uses loose equality, so 1, "1" and true map to true and anything else,
            // including null or "0", maps to false.
            WriteLiteral(@"referencia = usuarios;
        } else {
            referencia = perfil;
        }

        var datos = { datos: datosarray, tipo: tipo, referencia: referencia, nreporte: 'updateDatosPermisos', miconsulta: 'updateDatosPermisos', RECURSO: 4 };
        var baseurl = ""/catalogos/UpdateDatosPermisos/4"";
        var inputs = inputvacios($('.obligatorios'), 1);
        if (inputs == true) {
            var resultado = insert_catalogo(datos, baseurl);
            console.log(datos);

        } else {
            msgnew("""", ""toast-top-full-width"", 6000);
            Command: toastr[""error""](""Faltan datos por rellenar"", """");
        }
        e.preventDefault();
    });
    function Booleanr(valor){
		
		if(valor==1){
			return true;
			
		}else{
			return false;
		}
		
	}
</script>


");
            EndContext();
        }
        #pragma warning restore 1998
    }
}
#pragma warning restore 1591
