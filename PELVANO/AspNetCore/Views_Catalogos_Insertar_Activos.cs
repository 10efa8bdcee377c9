/*
 * Renders the "Ingresar Activo" modal, a two-step wizard form. The first step looks up a goods
 * reception by number and date and picks one of its products. The second step takes the asset's
 * code, colaborador, location, category, comment and purchase date. ExecuteAsync serializes the
 * model to JSON, writes the modal markup, runs the form through the form tag helpers, and then
 * writes a script that receives the JSON as a literal and sets up the selects, steps, validation
 * and date pickers. The search answer is kept in objectresult, so a product can be chosen only
 * after #buscar has answered. Choosing it fills the hidden inputs and the disabled description and
 * cost.
 */
#pragma checksum "/Views/Catalogos/Insertar/Activos.cshtml" "{ff1816ec-aa5e-4d10-87f7-6f4963833460}" "950acbc84951e88b43244fcece6a36326fa592a6"
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(AspNetCore.Views_Catalogos_Insertar_Activos), @"mvc.1.0.view", @"/Views/Catalogos/Insertar/Activos.cshtml")]
namespace AspNetCore
{
	#line hidden
	using System;
	using System.Threading.Tasks;

	using System.Threading.Tasks;

	[global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"950acbc84951e88b43244fcece6a36326fa592a6", @"/Views/Catalogos/Insertar/Activos.cshtml")]
	[global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"6bc78ef8c0a01cb84f46196d947e31badacf40b4", @"/Views/_ViewImports.cshtml")]
	public class Views_Catalogos_Insertar_Activos : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
	{
		/// <summary>
		/// These three attributes are added unchanged to the form element. The id formingresar is
		/// what the script passes to procesarFormularior and uses as the select2 dropdown parent,
		/// and the class tab-wizard is what the steps and validate plugins bind to.
		/// </summary>
		private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("id", new global::Microsoft.AspNetCore.Html.HtmlString("formingresar"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
		private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("runat", new global::Microsoft.AspNetCore.Html.HtmlString("server"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
		private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_2 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("class", new global::Microsoft.AspNetCore.Html.HtmlString("tab-wizard wizard-circle"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
		#line hidden
		#pragma warning disable 0169
		private string __tagHelperStringValueBuffer;
		#pragma warning restore 0169
		/// <summary>
		/// Context of the tag-helper element being rendered. Begin sets it for the form, and End
		/// restores the one before it.
		/// </summary>
		private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
		/// <summary>
		/// One runner serves the whole page and runs every helper registered with a context.
		/// </summary>
		private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
		/// <summary>
		/// Stays null until the property below is first read.
		/// </summary>
		private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
		/// <summary>
		/// Created on first use. It is handed Start/EndTagHelperWritingScope so each tag-helper
		/// body writes into its own buffer.
		/// </summary>
		private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
		{
			get
			{
				// Checked on each read, so the manager is built once per page instance and then
				// reused by every Begin and End.
				if (__backed__tagHelperScopeManager == null)
				{
					__backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
				}
				return __backed__tagHelperScopeManager;
			}
		}
		/// <summary>
		/// Instances for the form element, created for each render through CreateTagHelper just
		/// before they are registered with the context.
		/// </summary>
		private global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper;
		private global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper;
		#pragma warning disable 1998
		/// <summary>
		/// Writes the page in document order. The lambda passed to Begin for the form does not run
		/// when Begin is called. It runs only once SetOutputContentAsync asks for the body, so its
		/// markup is buffered as the form's content instead of being written in place.
		/// </summary>
		public override async Task ExecuteAsync()
		{
			// The local hides the typed property and holds the model as object, so the serializer
			// works from its runtime type.
			object Model = this.Model;
    var info = Newtonsoft.Json.JsonConvert.SerializeObject(Model, new Newtonsoft.Json.JsonSerializerSettings { StringEscapeHandling = Newtonsoft.Json.StringEscapeHandling.EscapeHtml });

    ViewData["Title"] = "Activos";

#line default
#line hidden
			BeginContext(166, 427, true);
			// The .close button in this header is the one onCanceled clicks, so cancelling the
			// wizard closes the modal just as the × does.
			WriteLiteral(@"<style>
	.cancelarbtn > a{
		background: #fc4b6c!important;
	}
</style>
<div class=""modal-header"">
	<h4 class=""modal-title"" id=""myLargeModalLabel"">Ingresar Activo</h4>
	<button type=""button"" class=""close"" data-dismiss=""modal"" aria-hidden=""true"">×</button>
</div>
<div class=""modal-body"">
	<div id=""bodycontent"">
		<div class=""col-xs-12 col-sm-12 col-md-12 col-lg-12"">
			<div class=""card-body wizard-content"">
				");
			EndContext();
			// The numbers span the whole form element in the view file, from start tag to end tag;
			// false marks it as more than one plain literal.
			BeginContext(593, 5304, false);
			// Opens the form element's scope with its tag name, a start-and-end tag mode, an id
			// unique to this element in the page, and the body lambda. Everything the lambda
			// writes goes into the form's buffered content.
			__tagHelperExecutionContext = __tagHelperScopeManager.Begin("form", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "950acbc84951e88b43244fcece6a36326fa592a65469", async() => {
				BeginContext(665, 24, true);
				// Each h6 becomes a step title and the section after it becomes that step's body,
				// matching headerTag "h6" and bodyTag "section" in the steps() call. So this page
				// has two steps, Buscar and Recepción.
				WriteLiteral("\r\n\t\t\t\t\t<h6>Buscar</h6>\r\n");
				EndContext();
				BeginContext(723, 1021, true);
				// Both .obligatoriobuscar inputs must be filled before #buscar posts nrecepcion
				// and fecha_recepcion to /catalogos/Buscar_Requisiciones. The date picker formats
				// the date as yyyy-mm-dd. An empty result shows "No existen registros" and leaves
				// #producto as it was.
				WriteLiteral(@"					<section>
						<div class=""row"">
							<div class=""col-xs-6 col-sm-6 col-md-6  col-lg-5"">
								<label for=""inputName"">N° Recepción</label>
								<input type=""text"" class=""form-control  obligatoriobuscar solo_numeros form-control-success form-control-danger"" id=""nrecepcion"" placeholder=""N° Recepción"" />
							</div>
							<div class=""col-xs-6 col-sm-6 col-md-6  col-lg-5"">
								
								<label for=""inputName"" class=""form-control-label"">Fecha de Recepción</label>
									<div class=""input-group"">
										<div class=""input-group-prepend"">
											<span class=""input-group-text"">
												<i class=""ti-calendar"" aria-hidden=""true""></i>
											</span>
										</div>
										<input type=""text"" class=""form-control obligatoriobuscar form-control-success form-control-danger"" data-plugin=""datepicker"" id=""fecha_recepcion""  >
									</div>
								
							</div>
							<div class=""col-xs-12 col-sm-12 col-md-12 col-lg-2"">
								<label >&nbsp;</label>
								<div");
				EndContext();
				// Zero values follow, so this writes an empty class attribute.
				BeginWriteAttribute("class", " class=\"", 1744, "\"", 1752, 0);
				EndWriteAttribute();
				BeginContext(1753, 559, true);
				// #producto starts empty. After a search it holds one option per returned line.
				// Its change handler takes Numero_Recepcion from the option value and the line
				// number from the option's dir attribute, then looks for that pair in
				// objectresult.
				WriteLiteral(@">
									<button type=""button"" class=""btn btn-success btn-block"" id=""buscar"">Buscar</button>
								</div>
							</div>
							<div class=""col-xs-12 col-sm-12 col-md-12 col-lg-12 "">
								<div class=""form-group fg-line form-group-imporant"">
									<label for=""recipient-name"" class=""form-control-label"">producto</label>
									<select class=""form-control obligatorioseguir "" title='seleccione' id=""producto"" data-plugin=""select2"" style=""width: 100%"" data-campos=""producto""></select>
								</div>
							</div>
							<input type=""hidden""");
				EndContext();
				// The four hidden inputs written here start with empty values. The #producto
				// change handler fills id_articulo with ID_Articulo, nlinea with the line number,
				// numrecepcion with Numero_Recepcion and fecha_recep with Fecha_Recepcion, all
				// taken from the matched row.
				BeginWriteAttribute("value", " value=\"", 2312, "\"", 2320, 0);
				EndWriteAttribute();
				BeginContext(2321, 74, true);
				WriteLiteral(" id=\"id_articulo\" data-campos=\"id_articulo\"/>\r\n\t\t\t\t\t\t\t<input type=\"hidden\"");
				EndContext();
				BeginWriteAttribute("value", " value=\"", 2395, "\"", 2403, 0);
				EndWriteAttribute();
				BeginContext(2404, 64, true);
				WriteLiteral(" id=\"nlinea\" data-campos=\"nlinea\"/>\r\n\t\t\t\t\t\t\t<input type=\"hidden\"");
				EndContext();
				BeginWriteAttribute("value", " value=\"", 2468, "\"", 2476, 0);
				EndWriteAttribute();
				BeginContext(2477, 76, true);
				WriteLiteral(" id=\"numrecepcion\" data-campos=\"numrecepcion\"/>\r\n\t\t\t\t\t\t\t<input type=\"hidden\"");
				EndContext();
				BeginWriteAttribute("value", " value=\"", 2553, "\"", 2561, 0);
				EndWriteAttribute();
				BeginContext(2562, 209, true);
				// This second h6 opens the Recepción step. It is the last step, so its finish
				// button (labelled Aceptar) leads to onFinishing and then onFinished.
				WriteLiteral(" id=\"fecha_recep\" data-campos=\"fecha_recep\"/>\r\n\t\t\t\t\t\t</div>\r\n\t\t\t\t\t</section>\r\n\t\t\t\t\t<h6>Recepción</h6>\r\n\t\t\t\t\t<section>\r\n\t\t\t\t\t\t<div class=\"row\">\r\n\r\n\t\t\t\t\t\t\t<div class=\"col-xs-12 col-sm-12 col-md-12 col-lg-12 \">\r\n");
				EndContext();
				BeginContext(2837, 176, true);
				// This code is what onFinished counts with buscaactivo. A count above 0 marks the
				// field and blocks the save.
				WriteLiteral("\t\t\t\t\t\t\t\t<label for=\"inputName\">Activo</label>\r\n\t\t\t\t\t\t\t\t<input type=\"text\" class=\"form-control obligatorios UpperCase\" id=\"activo\" placeholder=\"000000\" data-campos=\"activo\" />\r\n");
				EndContext();
				BeginContext(3033, 78, true);
				WriteLiteral("\t\t\t\t\t\t\t</div>\r\n\t\t\t\t\t\t\t<div class=\"col-xs-12 col-sm-12 col-md-12 col-lg-12 \">\r\n");
				EndContext();
				BeginContext(3177, 196, true);
				// Disabled, so the user cannot type here. The #producto change handler fills it
				// from Descripcion_Articulo.
				WriteLiteral("\t\t\t\t\t\t\t\t<label for=\"inputName\">Descripcion</label>\r\n\t\t\t\t\t\t\t\t<input type=\"text\" class=\"form-control obligatorios \" id=\"descripcion\" placeholder=\"Descripcion\" data-campos=\"descripcion\" disabled />\r\n");
				EndContext();
				BeginContext(3393, 80, true);
				WriteLiteral("\t\t\t\t\t\t\t</div>\r\n\r\n\t\t\t\t\t\t\t<div class=\"col-xs-12 col-sm-12 col-md-12 col-lg-12 \">\r\n");
				EndContext();
				BeginContext(3539, 223, true);
				// The colaborador list comes from data[0]['persona']['info'], with id as the value
				// and nombre as the text. The script later applies select2 with dropdownParent set
				// to the form, so the open list is drawn inside the form and not at the end of the
				// body.
				WriteLiteral("\t\t\t\t\t\t\t\t<label for=\"recipient-name\">Colaborador</label>\r\n\t\t\t\t\t\t\t\t<select class=\"form-control obligatorios \" title='seleccione' id=\"colaborador\" data-plugin=\"select2\" style=\"width: 100%\" data-campos=\"colaborador\"></select>\r\n");
				EndContext();
				BeginContext(3782, 1950, true);
				// #ubicacion has no obligatorios class at first. The #colaborador change handler
				// adds or removes it.
				WriteLiteral(@"							</div>
							<div class=""clsubicacion col-xs-12 col-sm-12 col-md-12 col-lg-12"">
								<div class=""form-group fg-line form-group-imporant"">
									<label for=""inputName"">Ubicacion</label>
									<select class=""form-control  "" title=""seleccione"" style=""width: 100%"" id=""ubicacion"" data-campos=""ubicacion""></select>
								</div>
							</div>

							<div class=""col-xs-12 col-sm-12 col-md-12 col-lg-12 "">
								<label for=""recipient-name"">Categoria:</label>
								<select class=""form-control  obligatorios "" title='seleccione' id=""categoria"" data-campos=""categoria""></select>
							</div>
							<div class=""col-xs-12 col-sm-12 col-md-12 col-lg-12 "">
								<label for=""inputName"">Comentario</label>
								<input type=""text"" class=""form-control obligatorios"" id=""comentario"" placeholder=""..."" data-campos=""comentario"" />
							</div>

							<div class=""col-xs-6 col-sm-6 col-md-6 col-lg-6 "">
								<div class=""form-group fg-line form-group-imporant"">
									<label for=""inputNa");
				// costo is disabled and filled from Precio_Unitario. The hidden recurso value 19
				// is the same number as the last segment of the /catalogos/Insert_activo/19 URLs
				// in the script.
				WriteLiteral(@"me"" class=""form-control-label"">Fecha de Compra</label>
									<div class=""input-group"">
										<div class=""input-group-prepend"">
											<span class=""input-group-text"">
												<i class=""ti-calendar"" aria-hidden=""true""></i>
											</span>
										</div>
										<input type=""text"" class=""form-control obligatorios"" data-plugin=""datepicker"" id=""fecha_compra"" data-campos=""fecha_compra"">
									</div>
								</div>
							</div>
							<div class=""col-xs-6 col-sm-6 col-md-6 col-lg-6 "">
								<div class=""form-group fg-line form-group-imporant"">
									<label for=""inputName"">Costo</label>
									<input type=""text"" class=""form-control obligatorios "" id=""costo"" placeholder=""costo"" data-campos=""costo"" disabled />
								</div>
							</div>


						</div>
					</section>

					<input type=""hidden"" value=""19"" data-campos=""recurso"" id=""recurso"" />
					<input type=""hidden""");
				EndContext();
				// One value follows, so the attribute holds only the expression below.
				BeginWriteAttribute("value", " value=\"", 5732, "\"", 5761, 1);
#line 73 "/Views/Catalogos/Insertar/Activos.cshtml"
// ViewBag.claveinterna becomes the value of #clave_interna. WriteAttributeValue HTML-encodes it
// because the last argument is false. When the chosen colaborador equals this value, the script
// shows the Ubicacion block and adds obligatorios to #ubicacion. Any other choice hides the block
// and removes the class, so a location is required only for that one option.
WriteAttributeValue("", 5740, ViewBag.claveinterna, 5740, 21, false);

#line default
#line hidden
				EndWriteAttribute();
				BeginContext(5762, 107, true);
				WriteLiteral(" id=\"clave_interna\" />\r\n\t\t\t\t\t<input type=\"hidden\" value=\"activos\" data-campos=\"catalogo\" id=\"catalogo\" />\r\n");
				EndContext();
				BeginContext(5886, 4, true);
				WriteLiteral("\t\t\t\t");
				EndContext();
			}
			);
			// Each helper is created for this render and then registered with the execution
			// context, where the runner finds it.
			__Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper>();
			__tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper);
			__Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper>();
			// Writes whatever the form helpers queued for the end of the form just before the
			// closing tag.
			__tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper);
			// These become the element's HTML attributes, which the form helpers see both in their
			// context and in the output they can change.
			__tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_0);
			__tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_1);
			__tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_2);
			// Calls Init and then ProcessAsync on the registered helpers, which lets the form
			// helpers change the tag and its attributes before anything is written.
			await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
			// If no helper replaced the content, SetOutputContentAsync runs the body lambda so the
			// inner markup is emitted.
			if (!__tagHelperExecutionContext.Output.IsContentModified)
			{
				await __tagHelperExecutionContext.SetOutputContentAsync();
			}
			// Writes the finished element: the start tag with its final attributes, the content,
			// anything the helpers added, and the end tag.
			Write(__tagHelperExecutionContext.Output);
			// Pops the form's scope and restores the outer one. Each Begin needs exactly one End,
			// or later tag helpers write into the wrong buffer.
			__tagHelperExecutionContext = __tagHelperScopeManager.End();
			EndContext();
			BeginContext(5897, 334, true);
			// The script opened here ends with "var data = ", so the JSON written next becomes the
			// value assigned to data. Nothing may be written between these two writes.
			WriteLiteral(@"
			</div>
		</div>
	</div>

</div>

<div class=""modal-footer ractivo"">
	<button type=""button"" class=""btn btn-danger waves-effect text-left"" data-dismiss=""modal"">Cerrar</button>
	<button type=""button"" class=""btn btn-success"" id=""sent"">Guardar</button>
</div>

<script>
$(document).ready(function () {
        var data = ");
			EndContext();
			BeginContext(6232, 20, false);
#line 103 "/Views/Catalogos/Insertar/Activos.cshtml"
              // Html.Raw writes the JSON as it is, as a JavaScript literal assigned to data. The
              // script reads data[0]['persona']['info'], data[0]['categoria']['info'] and
              // data[0]['ubicaciones']['info']. The model must serialize to an array whose first
              // item has those three keys, each holding an info list. A null model becomes null,
              // and the first of those reads throws.
              Write(Html.Raw(info));

#line default
#line hidden
			// objectresult is declared inside the first ready handler and shared by the #buscar
			// and #producto handlers. Each search replaces it, so the product handler reads the
			// latest answer. The match uses ==, so a number and its text form compare equal. The
			// first matching row supplies the description, cost, article id and reception date.
			EndContext();
			// The #sent handler and the second ready handler are outside the first ready handler.
			// #sent can be bound at once because the footer markup comes before this script. Its
			// handler uses the same .obligatorios check and the same /catalogos/Insert_activo/19
			// address as onFinished.
			BeginContext(6252, 9647, true);
			// onStepChanging lets the wizard move only while .obligatorioseguir, which here is
			// #producto alone, has a value. onInit hides the first action item and gives the
			// fourth the cancelarbtn class, which the style at the top of the page colours.
			// onStepChanged shows item 1 again from step index 1 onward. The .ractivo footer and
			// the .clsubicacion block are hidden at load.
			WriteLiteral(@";
        

        fillinputselectoption(data[0]['persona']['info'], ""colaborador"", ""id"", ""nombre"", true, true);
	fillinputselectoption(data[0]['categoria']['info'], ""categoria"", ""id"", ""nombre"", true, true);
	fillinputselectoption(data[0]['ubicaciones']['info'], 'ubicacion', 'id', 'nombre', true, true);

		//$('#fecha_compra').datepicker({
		//	format: 'yyyy-mm-dd',
		//	language: 'es',
		//}).datepicker(""setDate"", new Date());
	
	
	$("".ractivo"").hide();
	$("".clsubicacion"").hide();

		var form = $("".tab-wizard"").show();
	$("".tab-wizard"").steps({
		headerTag: ""h6""
		, bodyTag: ""section""
		, transitionEffect: ""fade""
		, titleTemplate: '<span class=""step"">#index#</span> #title#'
		, enableCancelButton: true
		,startIndex: 0
		, labels: {
			cancel: ""Cancelar"",
			current: ""current step:"",
			pagination: ""Pagination"",
			finish: ""Aceptar"",
			next: ""Continuar"",
			previous: ""Anterior"",
			loading: ""Loading ...""
		}
		, onStepChanging: function (event, currentIndex, newIndex) { 		
			var inputso = inputvacios($('.obligatorioseguir'), 1);
			if (inputso) {

			} else {
				
				msgnew("""", ""toast-top-full-width"", 6000);
				Command: toastr[""error""](""Seleccione un producto"", """");
			}
			//return currentIndex > newIndex || !(3 === newIndex && Number($(""#fecha_recepcion"").val()) == """") && (currentIndex < newIndex && (form.find("".body:eq("" + newIndex + "") label.error"").remove(), form.find("".body:eq("" + newIndex + "") .error"").removeClass(""error"")), form.validate().settings.ignore = "":disabled,:hidden"", form.valid())
			return inputso;
		}
		, onContentLoaded: function (event, currentIndex) {			
			console.log(""entra onContentLoaded"");
		}
		, onInit: function (event, currentIndex) {			
			console.log(""entra onInit"");
			 $('.actions > ul > li:first-child').attr('style', 'display:none');
			//console.log($("".actions > ul >li""));
			console.log($("".actions > ul >li"").siblings(':eq(2)'));
			var licancelar = $("".actions > ul >li"").get(3);
			$(licancelar).addClass(""cancela");
			// onFinished saves only when three things hold: the buscaactivo query sent to
			// /Data/Selectinfo answers with status 1 and conta 0 for the typed code, and every
			// .obligatorios field is filled. The insert sits inside the callback, so it waits for
			// that answer. Any other status does nothing and shows no message. onFinishing uses
			// the comma operator: it first sets the validator's ignore to ":disabled", which
			// replaces the "input[type=hidden]" given to validate(), and then returns
			// form.valid(). The footer holding #sent is hidden at load; its handler posts straight
			// to Insert_activo and has no buscaactivo step.
			WriteLiteral(@"rbtn"");

			$("".actions > ul >li"").insertAfter($("".actions > ul >li"").siblings(':eq(2)'));
			 //$("".actions > ul "").insertAfter($(licancelar));
			
			

		}
		, onStepChanged: function (event, current, next) {

			var licancelar = $("".actions > ul >li"").get(1);
			//$(licancelar).addClass(""cancelarbtn"");
			if (current > 0) {
				$(licancelar).attr('style', '');
			} else {
				$(licancelar).attr('style', 'display:none');
			}
		}
		, onFinishing: function (event, currentIndex) {
			console.log(""entra onFinishing"");
			return form.validate().settings.ignore = "":disabled"", form.valid()
		}
		, onFinished: function (event, currentIndex) {
			console.log(""entraon Finished"");

			 var result = procesarFormularior(""#formingresar"");
			//var datafa = JSON.stringify(result);
			var activo = $(""#activo"").val();
			

			var baseurl = ""/catalogos/Insert_activo/19"";
			var baseurlcso = ""/Data/Selectinfo"";

			var inputs = inputvacios($('.obligatorios'),1);
			
				var param = JSON.stringify({ activo: activo });
				var datosdatcontem = { Qoption: ""buscaactivo"", info: param };
				postInfo(baseurlcso, datosdatcontem, function (dataemp) {
					var status = dataemp[""status""];
					if (status === 1) {
						var contemp = dataemp[""info""][0][""conta""];
						if (contemp === 0) {
							if (inputs == true) {
								console.log(result);
								var resultado = insert_catalogo(result, baseurl);
							}else{
								//mensajeshow(0,5,1);
								msgnew("""", ""toast-top-full-width"", 6000);
								Command: toastr[""error""](""Faltan datos por llenar"", """");								
								$( this ).prop( ""disabled"", false);
							}
						} else {
							$(""#activo"").addClass(""has-danger"")
							msgnew("""", ""toast-top-full-width"", 6000);
							Command: toastr[""error""](""Ya existe un activo con ese codigo"", """");
						}
					}

					
				});

			

		}
		, onCanceled: function (event) {

			console.log(""cerrar"");
			$("".close"").click();
		},
	}), $("".tab-wizard"").validate({
		ignore: ""input[type=hidden]""
		, errorClass: ""text-danger""
		, successClass: ""text-success""
		, highlight: function (element, errorClass) {
			$(element).removeClass(errorClass)
		}
		, unhighlight: function (element, errorClass) {
			$(element).removeClass(errorClass)
		}
		, errorPlacement: function (error, element) {
			error.insertAfter(element)
		}
		, rules: {
			email: {
				email: !0
			}
		}
	})

	$('#fecha_compra').datepicker({
		format: 'yyyy-mm-dd',
		language: 'es',
		autoclose: true
	});
	$('#fecha_recepcion').datepicker({
		format: 'yyyy-mm-dd',
		language: 'es',
		autoclose: true
	});



	$(""#colaborador"").change(function () {
		var opcion = $(this).val();
		var claveint = $(""#clave_interna"").val();
		console.log(opcion);
		console.log(""-separacion-"");
		console.log(claveint);

		if (opcion == claveint) {
			$("".clsubicacion"").show();
			$(""#ubicacion"").addClass(""obligatorios"");
			console.log('agregar clase obligatorios');
		} else {
			if ($(""#ubicacion"").hasClass(""obligatorios"")) {
				$(""#ubicacion"").removeClass(""obligatorios"");
				console.log('eliminar clase obligatorios');
			}

			$("".clsubicacion"").hide();
		}

	});


	$(""#colaborador"").select2({
		dropdownParent: $('#formingresar')
	});
	var objectresult = """";
	$(""#buscar"").on('click', function (e) {

		var inpubus = inputvacios($('.obligatoriobuscar'),1);
		if (inpubus == true) {
			var nrecepcion = $(""#nrecepcion"").val();
			var fecha_recepcion = $(""#fecha_recepcion"").val();
				
			var baseurlcso = ""/catalogos/Buscar_Requisiciones"";
			//var param = JSON.stringify({ curp: curp });
			var datosdatcontem = { nrecepcion: nrecepcion, fecha_recepcion: fecha_recepcion };
			postInfo(baseurlcso, datosdatcontem, function (datainfo) {
				
				objectresult = datainfo;
				console.log(objectresult);
				var contarray = objectresult.length;
				console.log();
				if (contarray > 0) {
					fillinputselectoption(datainfo, ""producto"", ""Numero_Recepcion"", ""Descripcion_Articulo"", true, ""Linea_Articuloen_Recepcion"");
				} else {
					msgnew("""", ""toast-top-full-width"", 6000);
					Command: toastr[""error""](""No existen registros"", """");
				}
				
			});

		}else{
			//mensajeshow(0,5,1);
			msgnew("""", ""toast-top-full-width"", 6000);
			Command: toastr[""error""](""Faltan datos por llenar"", """");
			console.log('entra else')
			$( this ).prop( ""disabled"", false);
		}
		e.preventDefault();

		
	});
	$(""#producto"").on(""change"", function (e) {
		var Numero_Recepcion=$('option:selected', this).val();
		var Numero_linea = $('option:selected', this).attr(""dir"");
		var nombre_producto = $('option:selected', this).text();

		var Objprod = jslinq(objectresult);

		var resulprod = Objprod.where(function(e){
                                return (e.Numero_Recepcion == Numero_Recepcion && e.Linea_Articuloen_Recepcion == Numero_linea);               
		}).toList();

		var Descripcion_Articulo = resulprod[0][""Descripcion_Articulo""];
		var ID_Articulo = resulprod[0][""ID_Articulo""];
		var Precio_Unitario = resulprod[0][""Precio_Unitario""];
		var Fecha_Recepcion = resulprod[0][""Fecha_Recepcion""];

		$(""#id_articulo"").val(ID_Articulo );
		$(""#nlinea"").val(Numero_linea);
		$(""#descripcion"").val(Descripcion_Articulo);
		$(""#costo"").val(Precio_Unitario);
		$(""#numrecepcion"").val(Numero_Recepcion);
		$(""#fecha_recep"").val(Fecha_Recepcion);

		//$('.datepicker').datepicker('update', '2011-03-05');		
	
	console.log(resulprod);
	});


});

	
   

	$('#sent').on('click',function(e){
        var result = procesarFormularior(""#formingresar"");
         var datafa = JSON.stringify(result);
        var datosdat = { 'info': datafa };

        var baseurl = ""/catalogos/Insert_activo/19"";
        var datosdat = { 'info': datafa };

		var inputs = inputvacios($('.obligatorios'),1);
		if (inputs==true){
            var resultado=insert_catalogo(result, baseurl);        

		}else{
			//mensajeshow(0,5,1);
            msgnew("""", ""toast-top-full-width"", 6000);
            Command: toastr[""error""](""Faltan datos por llenar"", """");
            console.log('entra else')
            $( this ).prop( ""disabled"", false);
		}
		e.preventDefault();
	});

	$(document).ready(function() {
		jQuery.extend(jQuery.validator.messages, {
		  required: ""Este campo es obligatorio."",
		  remote: ""Por favor, rellena este campo."",
		  email: ""Por favor, escribe una dirección de correo válida"",
		  url: ""Por favor, escribe una URL válida."",
		  date: ""Por favor, escribe una fecha válida."",
		  dateISO: ""Por favor, escribe una fecha (ISO) válida."",
		  number: ""Por favor, escribe un número entero válido."",
		  digits: ""Por favor, escribe sólo dígitos."",
		  creditcard: ""Por favor, escribe un número de tarjeta válido."",
		  equalTo: ""Por favor, escribe el mismo valor de nuevo."",
		  accept: ""Por favor, escribe un valor con una extensión aceptada."",
		  maxlength: jQuery.validator.format(""Por favor, no escribas más de {0} caracteres.""),
		  minlength: jQuery.validator.format(""Por favor");
			// These Spanish texts replace jQuery.validator.messages for the whole page, not only
			// this form's validator.
			WriteLiteral(@", no escribas menos de {0} caracteres.""),
		  rangelength: jQuery.validator.format(""Por favor, escribe un valor entre {0} y {1} caracteres.""),
		  range: jQuery.validator.format(""Por favor, escribe un valor entre {0} y {1}.""),
		  max: jQuery.validator.format(""Por favor, escribe un valor menor o igual a {0}.""),
		  min: jQuery.validator.format(""Por favor, escribe un valor mayor o igual a {0}."")
		});
	});
</script>


");
			EndContext();
		}
		#pragma warning restore 1998
		[global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
		public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
		[global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
		public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
		[global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
		public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
		[global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
		public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
		/// <summary>
		/// Html is the helper whose Raw call writes the serialized model into the script without
		/// HTML encoding.
		/// </summary>
		[global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
		public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
	}
}
#pragma warning restore 1591
