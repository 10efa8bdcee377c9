/*
 * Renders a catalogue page. The route's name and id are written into the script, which then loads
 * the data, sets the title and shows the filter form in the browser. On the server, ExecuteAsync
 * only reads the 'name' and 'id' route values and writes them, HTML-encoded, into one long
 * literal: the request bodies, the title lookup and the Ingresar modal path. In the browser,
 * cargatabla runs on document ready, picks the heading from the name and, for 'auditoria_activos',
 * builds the filter form and calls consultardatos. consultardatos posts to /catalogos/Auditoria/
 * through postInfo and builds the DataTable from the reply. The reply's permissions then hide
 * buttons and columns through an injected style sheet.
 */
#pragma warning disable 0414
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
#line 1 "/Views/Catalogos/Auditoria.cshtml"
using System.Data;

#line default
#line hidden
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(AspNetCore.Views_Catalogos_Auditoria), @"mvc.1.0.view", @"/Views/Catalogos/Auditoria.cshtml")]
namespace AspNetCore {
    /// <summary>
    /// Page for the catalogue resource named in the route: it loads records into a DataTable,
    /// titles the page from the resource name, and for 'auditoria_activos' adds a receipt number
    /// and date filter.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"2c7ccff4e2035c97626dfd89ccb3b7ebfd39ec65", @"/Views/Catalogos/Auditoria.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"6bc78ef8c0a01cb84f46196d947e31badacf40b4", @"/Views/_ViewImports.cshtml")]
    public class Views_Catalogos_Auditoria : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Contains no await; warning 1998 is suppressed for that reason.
        /// </summary>
        public async override Task ExecuteAsync()
        {
#line 2 "/Views/Catalogos/Auditoria.cshtml"
  
    // This title is a fixed ViewData entry. The visible heading is written later in the browser by
    // cargatabla from the route name, so the two do not have to match.
    ViewData["Title"] = "Index";
    // Requires both 'name' and 'id' route values; if either is missing, ToString throws
    // NullReferenceException before any markup is written.
    var name =  ViewContext.RouteData.Values["name"].ToString();
    // Both strings are read once here, and every later Write of name or id emits these same
    // values, so the script sees one resource name and id throughout.
    var id =  ViewContext.RouteData.Values["id"].ToString();

#line default
#line hidden
            // Each BeginContext(position, length, isLiteral) and its EndContext bracket one write
            // with its place in the .cshtml source. They write nothing themselves, so the page
            // output is only the WriteLiteral and Write calls.
            BeginContext(177, 1108, true);
            // The heading, the form container and the table are written empty, and the script
            // fills all three. The table has no column markup, so its columns come only from the
            // server reply. The .clsseditar click handler is bound on document, so it also reaches
            // edit buttons drawn into rows later. Document ready is the one place cargatabla is
            // called.
            WriteLiteral(@"

<style>
    .toolbar {
        /*float: left;*/
    }
</style>
<div class=""card"">
    <div class=""card-body"">
        <h1 class=""page-title""></h1>
        <br />
       
            <div id=""contenedor_formulario"" class=""row"">

            </div>
      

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
   // console.log(data[0][""Acciones""]);
    console.log('atadsa');

});

$(document).ready(function() {
    cargatabla();
});

	function cargatabla() {
        var fo = formulario();
        var baseurl = ""/catalogos/Auditoria/"";
        var datosdat = { ""recurso"": """);
            EndContext();
            BeginContext(1286, 7, false);
#line 59 "/Views/Catalogos/Auditoria.cshtml"
                                  // The route name becomes the 'recurso' field and the route id
                                  // the 'id' field of the body posted to /catalogos/Auditoria/.
                                  Write(name);

#line default
#line hidden
            EndContext();
            BeginContext(1293, 10, true);
            // This literal closes the recurso string and opens the id string. With name
            // 'auditoria_activos' and id '5', the script reads { "recurso": "auditoria_activos",
            // "id": "5"}.
            WriteLiteral("\", \"id\": \"");
            EndContext();
            BeginContext(1304, 3, false);
#line 59 "/Views/Catalogos/Auditoria.cshtml"
                                                     // Write HTML-encodes the value, so a quote or
                                                     // ampersand in the route id reaches the script as an
                                                     // entity such as &quot; and does not end the
                                                     // JavaScript string.
                                                     Write(id);

#line default
#line hidden
            EndContext();
            BeginContext(1307, 27, true);
            // Closes the first body object and opens the string that holds the name for the title
            // lookup.
            WriteLiteral("\"};\r\n\t\t\tvar recursonsme = \"");
            EndContext();
            BeginContext(1335, 7, false);
#line 60 "/Views/Catalogos/Auditoria.cshtml"
                              // recursonsme only picks the page title and decides whether the
                              // filter form is shown.
                              Write(name);

#line default
#line hidden
            EndContext();
            // Only the auditoria_activos branch calls consultardatos, so for any other name no
            // request is posted and #example is never made a DataTable. Because var is function
            // scoped, the branch's var datosdat reassigns the earlier variable instead of making a
            // second one.
            BeginContext(1342, 1223, true);
            // Only 'auditoria_activos' builds the filter form. The fields are inserted just before
            // being read, so the first request carries empty strings for nrecepcion and
            // fecha_recepcion.
            WriteLiteral(@""";
			 var titulocat = """";
        if (recursonsme == 'ubicacion_activos') {
            titulocat = ""Ubicación de Activos"";
        }else  if (recursonsme == 'categorias') {
            titulocat = ""Tipos de Activos"";
        }else  if (recursonsme == 'categorias') {
			titulocat = ""Tipos de Activos"";
		} else if (recursonsme == 'misactivos') {
			titulocat = ""Mis Activos"";
		} else if (recursonsme == 'activosasignados') {
            titulocat = ""Activos Asignados"";
        } else if (recursonsme == 'auditoria_activos') {
			titulocat = ""Auditoria de Activos"";
            	str_formulario = fo.nrecepcion +fo.frecepcion + fo.boton;
             $('#contenedor_formulario').html(str_formulario);
                var moment_fecha = moment_fechas();
			//$(""#fecha_recepcion"").val(moment_fecha.fecha_desde_actual); //descomentar
			$(""#nrecepcion"").val();

                $('.datetime').datetimepicker({
                    locale: 'es',
                    format: 'YYYY-MM-DD'
				});

            var nrecepcion = $(""#nrecepcion"").val();
			var fecha_recepcion = $(""#fecha_recepcion"").val();
            var datosdat = { nrecepcion:nrecepcion,fecha_recepcion:fecha_recepcion,""recurso"": """);
            EndContext();
            // With empty inputs, name 'auditoria_activos' and id '5', this body reads {
            // nrecepcion: "", fecha_recepcion: "", "recurso": "auditoria_activos", "id": "5"}.
            BeginContext(2566, 7, false);
#line 93 "/Views/Catalogos/Auditoria.cshtml"
                                                                                          // Same encoded name as in the first body, so the
                                                                                          // server receives recurso, id and both filter values
                                                                                          // in one object.
                                                                                          Write(name);

#line default
#line hidden
            EndContext();
            BeginContext(2573, 10, true);
            WriteLiteral("\", \"id\": \"");
            EndContext();
            BeginContext(2584, 3, false);
#line 93 "/Views/Catalogos/Auditoria.cshtml"
                                                                                                            Write(id);

#line default
#line hidden
            EndContext();
            BeginContext(2587, 371, true);
            // Bound on document so it still fires after #contenedor_formulario's HTML is replaced.
            // cargatabla runs once on ready, so the handler is bound only once.
            WriteLiteral(@"""};
			consultardatos(baseurl, datosdat);

             $(document).on(""click"", ""#mostrardatos"", function (event) {
                event.preventDefault();
                  var nrecepcion = $(""#nrecepcion"").val();
			var fecha_recepcion = $(""#fecha_recepcion"").val();
            var datosdat = { nrecepcion:nrecepcion,fecha_recepcion:fecha_recepcion,""recurso"": """);
            // Inside the click handler the two fields are read when the click happens. Each Buscar
            // posts whatever the inputs hold at that moment, while recurso and id stay the values
            // written when the page was rendered.
            EndContext();
            BeginContext(2959, 7, false);
#line 105 "/Views/Catalogos/Auditoria.cshtml"
                                                                                          Write(name);

#line default
#line hidden
            EndContext();
            BeginContext(2966, 10, true);
            WriteLiteral("\", \"id\": \"");
            EndContext();
            BeginContext(2977, 3, false);
#line 105 "/Views/Catalogos/Auditoria.cshtml"
                                                                                                            Write(id);

#line default
#line hidden
            EndContext();
            // consultardatos destroys any DataTable already on #example before posting, which lets
            // each search rebuild the table with whatever column set the new reply sends. On
            // status 1, info.encabezado gives the column definitions and info.contenido the rows.
            // On any other status, the text in info.info is shown through toastr and logged, and
            // no new DataTable is created.
            BeginContext(2980, 1498, true);
            // Any name without its own branch is titled by ucwords, e.g. 'ubicacion activos' gives
            // 'Ubicacion Activos'. 'mis_activos' gives 'Mis_activos', because only whitespace
            // starts a new word.
            WriteLiteral(@"""};
                consultardatos(baseurl, datosdat);

                console.log(""entra al click"");
            });



            //fin datos del formulario


        }else {
            titulocat = ucwords(recursonsme);
        }
		$("".page-title"").html(titulocat);


		
	}

	function consultardatos(baseurl, datosdat) {
         if (!$.fn.DataTable.isDataTable('#example')) {
            console.log(""entra if datatable"");
        } else {
            var dtableh = $(""#example"").DataTable();
                dtableh.destroy();
          
        }
        postInfo(baseurl, datosdat, function (info) {
			if (info[""status""] == 1) {
            var encabezado = info[""info""][""encabezado""];
			var contenido = info[""info""][""contenido""];
            //para los datos del formulario
            var table = $('#example').DataTable({
                responsive: true,
                lengthChange: false,
                data: contenido,
                //""dom"": '<""toolbar"">frtip',
 ");
            // 'Bfrtip' puts the buttons before the search box; lengthChange false removes the
            // page-size selector.
            WriteLiteral(@"               dom: 'Bfrtip',
                ""columns"": encabezado,
                ""language"": {
                    ""url"": ""//cdn.datatables.net/plug-ins/1.10.19/i18n/Spanish.json""
                },
                buttons: [
                    {
                        text: 'Ingresar',
                        className:'clssinsertar btn-secondary',
                        action: function () {
                            show_modal('/Catalogos/Insertar/");
            // The Ingresar button carries the class clssinsertar, which is what the permission
            // style sheet hides when agregar is 0.
            EndContext();
            BeginContext(4479, 7, false);
#line 154 "/Views/Catalogos/Auditoria.cshtml"
                                                      // Ingresar opens the modal at
                                                      // /Catalogos/Insertar/{name}/{id}; the id is the
                                                      // route id, not a row value.
                                                      Write(name);

#line default
#line hidden
            EndContext();
            BeginContext(4486, 1, true);
            // With name 'auditoria_activos' and id '5', the button's action calls
            // show_modal('/Catalogos/Insertar/auditoria_activos/5',3).
            WriteLiteral("/");
            EndContext();
            BeginContext(4488, 3, false);
#line 154 "/Views/Catalogos/Auditoria.cshtml"
                                                               Write(id);

#line default
#line hidden
            EndContext();
            // The empty order array starts the table unsorted, so rows keep the order the reply
            // gives them. The receipt columns Numero_Recepcion, Linea_Articuloen_Recepcion and
            // Fecha_Recepcion are hidden by name for every user, whatever the permissions. The
            // style sheet is appended to body only at the end of the status 1 branch, after all
            // rules have been added to it.
            BeginContext(4491, 6644, true);
            // Permissions hide controls through an injected style sheet rather than per element.
            // The rules match by class, so buttons in rows drawn later stay hidden too. parseInt
            // lets both "0" and 0 count as denied.
            WriteLiteral(@"',3);
                        }
                    },
                    //'copyHtml5',
                    'excelHtml5'
                    //'csvHtml5',
                    //'pdfHtml5'
                ],
                ""order"": [
                    //[2, 'asc']
                ],
            });

            //console.log(info[""permisos""][""info""][0]);
			var permiso = info[""permisos""][""info""][0];
			console.log(permiso);
            //    ver: 1, eliminar: 0, agregar: 0, editar: 0
            //ver: 1, eliminar: 0, agregar: 0, editar: 0
            var hoja = document.createElement('style');
            if (parseInt(permiso['agregar']) == 0) {
                hoja.innerHTML += "".clssinsertar{display: none!important;}"";
                console.log(""no se muetra insertar"");
            }
            if (parseInt(permiso['editar']) == 0) {
                hoja.innerHTML += "".clsseditar{display: none!important;}"";
                console.log(""no se muetra editar"");
            }
");
            // The Acciones column is hidden only when both editar and eliminar are 0. The ':name'
            // selector needs a column definition whose name is 'Acciones'. Passing false as the
            // second argument skips the column width recalculation.
            WriteLiteral(@"            if (parseInt(permiso['eliminar']) == 0) {
                hoja.innerHTML += "".clsseliminar{display: none!important;}"";
                console.log(""no se muetra eliminar"");
            }
            if (parseInt(permiso['eliminar']) == 0 && parseInt(permiso['editar']) == 0) {
                //$('#' + ntable).bootstrapTable('hideColumn', 'Acciones');
                console.log(""ocultar columna"");
                var table = $('#example').DataTable();
                //table.column('Acciones:name').visible(false);
                //var index = table.columns().names().indexOf('Acciones');
               // console.log(index);
                //table.column('Acciones').visible(false);
                var names = table.rows().data();
                var allData = table.columns().data();//informacion de las columnas array de datos
                var columnas = table.settings().init().columns;
                var columnaotro = table.column('Acciones:name').index();// numero de la columna posicion
                table.column('Acciones:name').visible(false, false); //ocultar con nombre de columna
                //table.column('Estatus:name').visible(false, false); //ocultar con nombre de columna
                //table.columns.adjust().draw(false);

                //var columnacc = table.column(':contains(Acciones)');

                //console.log(columnaotro);
                //console.log(columnaotroaa);
			}

            //ocultar columnas reporte
             table.column('Numero_Recepcion:name').visible(false, false); 
             table.column('Linea_Articuloen_Recepcion:name').visible(false, false); 
             table.column('Numero_Recepcion:name').visible(false, false); 
             table.column('Fecha_Recepcion:name').visible(false, false); 

            document.body.appendChild(hoja);
        } else {

            msgnew("""", ""toast-top-full-width"", 6000);
            Command: toastr[""error""](info[""info""], """");
            console.log(info[""info""]);
        }
    });
	}
	function ucwords(oracion){
        return oracion.replace(/^([a-z\u00E0-\u00FC])|\s+([a-z\u00E0-\u00FC])/g, function($1){
           return $1.toUpperCase();
        });
	}

     function formulario() {
  'use strict';
     var miobj = new Object();

  miobj['fdesde'] = '\
      <div class=""form-group col-sm-2"">\
        <label for=""inputName"">Fecha Desde</label>\
        <div class=""input-group form-group datetime"">\
            <span class=""input-group-addon ""><i class=""fa fa-calendar"" aria-hidden=""true""></i></span>\
                <div class=""dtp-container fg-line"">\
                <input type=""text"" id=""fecha_desde"" value="""" class=""form-control datetime clsleer"" placeholder=""Fecha Desde"">\
            </div>\
        </div>\
    </div>';

  miobj['fhasta'] = '\
  <div class=""form-group col-sm-2"">\
    <label for=""inputName"">Fecha Hasta</label>\
        <div class=""input-group form-group datetime"">\
            <span class=""input-group-addon date-picker ""><i");
            // Returns HTML snippets keyed by field. This page uses only nrecepcion, frecepcion and
            // boton; their ids are what the search reads.
            WriteLiteral(" class=\"fa fa-calendar \" aria-hidden=\"true\"></i></span>\\\r\n                <div class=\"dtp-container fg-line\">\\\r\n                <input type=\"text\" id=\"fecha_hasta\" value=\"\" class=\"form-control date-picker datetime clsleer\" placeholder=\"Fecha Hasta\">\\\r\n            </div>\\\r\n        </div>\\\r\n    </div>\';\r\nmiobj[\'frecepcion\'] = \'<div class=\"col-xs-6 col-sm-6 col-md-6  col-lg-3\">\\\r\n\t\t\t\t\t\t\t\t\t<label for=\"inputName\" class=\"form-control-label\">Fecha de Recepción</label>\\\r\n\t\t\t\t\t\t\t\t\t<div class=\"input-group\">\\\r\n\t\t\t\t\t\t\t\t\t\t<div class=\"input-group-prepend\">\\\r\n\t\t\t\t\t\t\t\t\t\t\t<span class=\"input-group-text\">\\\r\n\t\t\t\t\t\t\t\t\t\t\t\t<i class=\"ti-calendar\" aria-hidden=\"true\"></i>\\\r\n\t\t\t\t\t\t\t\t\t\t\t</span>\\\r\n\t\t\t\t\t\t\t\t\t\t</div>\\\r\n\t\t\t\t\t\t\t\t\t\t<input type=\"text\" class=\"form-control date-picker datetime clsleer\" data-plugin=\"datepicker\" id=\"fecha_recepcion\">\\\r\n\t\t\t\t\t\t\t\t\t</div>\\\r\n                            </div>\';\r\n\r\n\r\n  miobj[\'status\'] = \'\\\r\n<div class=\"form-group col-sm-2\">\\\r\n  <label for=\"inputName\">Estatus</label>\\\r\n    <select  name=\"listall\" id=\"list");
            // The Buscar button's id, mostrardatos, is the target of the delegated click handler.
            WriteLiteral(@"all"" class=""form-control clsleer""><option value=""all"">Seleccione</option></select>\
</div>';
miobj['nrecepcion'] = '<div class=""col-xs-6 col-sm-6 col-md-6  col-lg-3"">\
								<label for=""inputName"">N° Recepción</label>\
								<input type=""text"" class=""form-control  obligatoriobuscar solo_numeros "" id=""nrecepcion"" placeholder=""N° Recepción""  />\
							</div>';

  miobj['boton'] = '\
<div class=""form-group col-sm-2"">\
<label for=""inputName"">&nbsp;</label>\
<div>\
<div class=""btn-group"">\
  <button type=""button"" class=""btn btn-primary"" id=""mostrardatos"">Buscar</button>\
</div>';





		 return miobj;
	}

    function moment_fechas()
    {
      var fecha_desde_actual;
      var fecha_hasta_actual;
      var miobj = new Object();

      // fecha_auxiliar = moment().format('YYYY-MM') + '-10';
      // fecha_desde_actual = moment(fecha_auxiliar).format('YYYY-MM-DD');
      // fecha_hasta_actual = moment().format('YYYY-MM-DD');
      var currentDate = moment().format('YYYY-MM-DD');");
            // Returns today and the same day one month later, both as YYYY-MM-DD. Moment clamps a
            // missing day, so from the 31st the later date falls on the last day of a shorter
            // month.
            WriteLiteral(@"
      var futureMonth = moment(currentDate).add(1, 'M').format('YYYY-MM-DD');
      // var futureMonthEnd = moment(futureMonth).endOf('month').format('YYYY-MM-DD');
      // if (currentDate.date() != futureMonth.date() && futureMonth.isSame(futureMonthEnd.format('YYYY-MM-DD'))) {
      //   futureMonth = futureMonth.add(1, 'd');
      // }


      miobj['fecha_desde_actual'] = currentDate;
      miobj['fecha_hasta_actual'] = futureMonth;

      return miobj;

    }
</script>


");
            // ucwords matches lowercase letters from a to z and from U+00E0 to U+00FC, so 'área'
            // becomes 'Área'. A first character that is already uppercase, a digit or an
            // underscore is left as it is, since the pattern has no i flag.
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// Set by the view engine through RazorInject.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        /// <summary>
        /// Url, Component, Json and Html, like ModelExpressionProvider, are the helpers every
        /// compiled view receives through RazorInject. Their private setters mean only the view
        /// engine assigns them, before ExecuteAsync runs.
        /// </summary>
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
