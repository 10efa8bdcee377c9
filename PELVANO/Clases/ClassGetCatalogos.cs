/*
 * Maps a catalog or list name to the text of a SQL query whose result feeds a table view, and the
 * database itself builds each row's action buttons as HTML. The single method builds a
 * name-to-query JObject on every call and splices the requested name into the edit and delete URLs
 * of every query. It then returns only the entry for that name. A name with no entry falls through
 * to the catch, which returns a one-row query carrying a message instead. Several queries
 * reference named parameters such as @iduser or @clave_interna, and whoever executes the text must
 * bind them.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;


namespace PELVANO.Clases
{
    /// <summary>
    /// Holds no fields, and every call to Catalogos rebuilds its map, so instances carry no state
    /// between calls and concurrent calls share nothing. The queries fall into two families.
    /// Catalog tables have an Acciones column holding an edit link to
    /// /Catalogos/Editar/{nombre}/{id} and a delete link to
    /// /Catalogos/Eliminar/Catalogo/{nombre}/{n}/{id}, with n fixed per entry. Asset-workflow lists
    /// have links that open /Catalogos/Ver/Activo/{id&gt; and may add a share link to the edit
    /// route. Column aliases serve as headers, and some are written with HTML entities such as
    /// &amp;Aacute;, so they read correctly only when rendered as HTML.
    /// </summary>
    public class ClassGetCatalogos
    {

        /// <summary>
        /// Returns the query stored under the key nombre, or a fallback message query when no key
        /// matches. The name is used twice: as the lookup key and as a path segment inside the
        /// generated links. For example, "area" yields edit URLs of the form
        /// /Catalogos/Editar/area/{area_id}. The lookup is an exact, case-sensitive match on the
        /// JObject property name, so "Area" is not found. Callers receive plain SQL text only, and
        /// executing it, binding its parameters and rendering its HTML columns all happen
        /// elsewhere.
        /// </summary>
        public string Catalogos(string nombre)
        {
            // The try spans both building the map and the lookup. Any exception raised there,
            // including the one caused by a missing key, therefore produces the fallback query
            // instead of propagating to the caller.
            try
            {
                // Convert.ToChar(34) is the double-quote character. Each link passes it as its own
                // SQL literal before and after the URL, so the argument to show_modal is a
                // double-quoted JavaScript string inside an onclick attribute that is
                // single-quoted in HTML. Those HTML single quotes appear doubled ('') in the
                // source because the markup sits inside SQL string literals. Traced for perfiles
                // with idPerfiles 5, the edit cell renders onclick='javascript:
                // show_modal("/Catalogos/Editar/perfiles/5",3);return false', and the delete cell
                // passes "/Catalogos/Eliminar/Catalogo/perfiles/8/5" with 1.
                string ch = Convert.ToChar(34).ToString();

                

                // Keys are the names Catalogos accepts, and values are SQL strings. In permisos, a
                // flag equal to 1 shows the ok glyph and any other value, NULL included, shows the
                // remove glyph. The profile name joins only when tipo_asignacion is 2 and is
                // otherwise ''. The -- SQL comment ends at its \r\n, which keeps the following
                // join active. In misactivos only status 2 adds the share link, and other rows add
                // ''. A missing parent department becomes '' through IFNULL, so in
                // departamentosxlocacion "Ventas" with parent "Norte" reads "Ventas (Norte)". The
                // autorizar query groups by asset and joins its document links with group_concat.
                JObject jo = new JObject
            {
                ["perfiles"] = @"select p.nombre as Nombre,p.descripcion as Descripcion ,
                                    CONCAT('<a href=''#'' data-toggle=''tooltip'' data-original-title=''Editar'' onclick=''javascript: show_modal(','"+ ch + "','/Catalogos/Editar/" + nombre+ "/', idPerfiles,'','" + ch + "',',3);return false''  class=''btn btn-sm btn-icon btn-pure btn-default on-default edit-row clsseditar''  ><i class=''fas fa-pencil-alt text-inverse m-r-10''></i></a>',"+
                                    "'<a data-toggle=''tooltip'' data-original-title=''Eliminar'' class=''btn btn-sm btn-icon btn-pure btn-default on-default remove-row clsseliminar'' href=''#'' onclick=''javascript: show_modal(','" + ch + "','/Catalogos/Eliminar/Catalogo/" + nombre + "/8/', idPerfiles ,'" + ch + "',',1);return false''><i class=''fas fa-window-close text-danger''></i></a>') as Acciones"+
                                    " from perfiles as p",
                 ["activos"] = @"select activo as Activo,descripcion,concat(P.paterno, ' ',P.materno, ' ',P.nombre) AS Colaborador, DATE_FORMAT(fecha_compra, ' %d /%m /%Y') AS Fecha_Compra,costo_activo,SI.nombre as Status,UA.AdDivDsc AS Ubicacion,
						 CONCAT('<a href=''#'' data-toggle=''tooltip'' data-original-title=''Editar'' onclick=''javascript: show_modal(', '"+ ch + "', '/Catalogos/Editar/" + nombre+ "/', AB.id, '', '" + ch + "', ',3);return false''  class=''btn btn-sm btn-icon btn-pure btn-default on-default edit-row clsseditar''  ><i class=''fas fa-pencil-alt text-inverse m-r-10''></i></a>',"+
                        "'<a data-toggle=''tooltip'' data-original-title=''Eliminar'' class=''btn btn-sm btn-icon btn-pure btn-default on-default remove-row clsseliminar'' href=''#'' onclick=''javascript: show_modal(', '" + ch + "', '/Catalogos/Eliminar/Catalogo/" + nombre + "/19/', AB.id, '" + ch + "', ',1);return false''><i class=''fas fa-window-close text-danger''></i></a>') as Acciones"+
						" from activos_base AS AB"+
						" LEFT JOIN persona AS P ON AB.id_clave_interna = P.clave_interna"+
						" LEFT  JOIN categoria AS C ON AB.id_categoria = C.id"+
						" LEFT  join status_inventario AS SI on AB.status = SI.id"+
                        " LEFT JOIN ubicacion_activos AS UA ON AB.AdDiv=UA.AdDiv"+
						" order by AB.id desc,AB.descripcion",
                 ["usuarios"] = @"SELECT P.clave_interna AS ' &num;Colaborador',CONCAT(P.paterno,' ',P.materno,' ',P.nombre) AS 'Nombre Completo',A.nombre AS '&Aacute;rea'  ,D.nombre as Departamento,CONCAT(PJ.paterno,' ',PJ.materno,' ',PJ.nombre) AS 'Jefe Directo' ,
                                CONCAT('<a href=''#'' data-toggle=''tooltip'' data-original-title=''Editar'' onclick=''javascript: show_modal(','" + ch + "','/Catalogos/Editar/" + nombre + "/', P.persona_id,'','" + ch + "',',3);return false''  class=''btn btn-sm btn-icon btn-pure btn-default on-default edit-row clsseditar''  ><i class=''fas fa-pencil-alt text-inverse m-r-10''></i></a>',"+
                                "'<a data-toggle=''tooltip'' data-original-title=''Eliminar'' class=''btn btn-sm btn-icon btn-pure btn-default on-default remove-row clsseliminar'' href=''#'' onclick=''javascript: show_modal(','" + ch + "','/Catalogos/Eliminar/Catalogo/" + nombre + "/9/', P.persona_id ,'" + ch + "',',1);return false''><i class=''fas fa-window-close text-danger''></i></a>') as Acciones"+
                                " FROM persona AS P"+
                                " INNER JOIN departamentosxlocacion AS DXL ON P.departamento_id=DXL.id"+
                                " INNER JOIN departamento AS D ON DXL.id_departamento=D.departamento_id"+
                                " INNER JOIN persona AS PJ ON P.jefe_id=PJ.persona_id"+
                                " INNER JOIN area AS A ON D.area_id = A.area_id"+
                                " LEFT JOIN usuarios_codqr AS QR ON P.persona_id=QR.id_usuario ",
                 ["permisos"] = @"SELECT R.nombre AS Nombre , case when UP.nombre IS NULL then '' ELSE UP.nombre END AS 'Perfil/Usuario',TI.nom_tipo AS Tipo,
                                        case when PR.consultar = 1 then concat('<span class='' glyphicon glyphicon-ok'' aria-hidden=''true''></span>') else concat('<span class=''glyphicon glyphicon-remove'' aria-hidden=''true''></span>') end AS Ver,
                                        case when PR.agregar = 1 then concat('<span class='' glyphicon glyphicon-ok'' aria-hidden=''true''></span>') else concat('<span class=''glyphicon glyphicon-remove'' aria-hidden=''true''></span>') end AS Agregar,
                                        case when PR.editar = 1 then concat('<span class='' glyphicon glyphicon-ok'' aria-hidden=''true''></span>') else concat('<span class=''glyphicon glyphicon-remove'' aria-hidden=''true''></span>') end AS Editar,
                                        case when PR.eliminar = 1 then concat('<span class='' glyphicon glyphicon-ok'' aria-hidden=''true''></span>') else concat('<span class=''glyphicon glyphicon-remove'' aria-hidden=''true''></span>') end AS eliminar,
                                        CONCAT('<a href=''#'' data-toggle=''tooltip'' data-original-title=''Editar'' onclick=''javascript: show_modal(','" + ch + "','/Catalogos/Editarpermisos/" + nombre + "/', id_referencia,'/',tipo_asignacion,'" + ch + "',',3);return false''  class=''btn btn-sm btn-icon btn-pure btn-default on-default edit-row clsseditar''  ><i class=''fas fa-pencil-alt text-inverse m-r-10''></i></a>',"+
                                        "'<a data-toggle=''tooltip'' data-original-title=''Eliminar'' class=''btn btn-sm btn-icon btn-pure btn-default on-default remove-row clsseliminar'' href=''#'' onclick=''javascript: show_modal(','" + ch + "','/Catalogos/Eliminar/Catalogo/" + nombre + "/8/', idperfilesRecursos ,'" + ch + "',',1);return false''><i class=''fas fa-window-close text-danger''></i></a>') as Acciones"+
                                        " FROM perfilesrecursos AS PR " +
                                        " INNER JOIN recursos AS R ON PR.idRecursos = R.idRecursos" +
                                        " LEFT JOIN perfiles as UP ON PR.id_referencia = UP.idPerfiles AND PR.tipo_asignacion = 2" +
                                        " -- LEFT JOIN  usuarios as U ON PR.id_referencia = U.idUsuarios AND PR.tipo_asignacion = 1\r\n" +
                                        " inner join tipos_internos as TI on PR.tipo_asignacion = TI.id_tipo;",
                 ["area"] = @"SELECT A.nombre AS Nombre,A.cod_dynamics AS Codigo,CONCAT(P.paterno,' ',P.materno, ' ' ,P.nombre) AS Director,
                                    CONCAT('<a href=''#'' data-toggle=''tooltip'' data-original-title=''Editar'' onclick=''javascript: show_modal(','" + ch + "','/Catalogos/Editar/" + nombre + "/', area_id,'','" + ch + "',',3);return false''  class=''btn btn-sm btn-icon btn-pure btn-default on-default edit-row clsseditar''  ><i class=''fas fa-pencil-alt text-inverse m-r-10''></i></a>',"+
                                    "'<a data-toggle=''tooltip'' data-original-title=''Eliminar'' class=''btn btn-sm btn-icon btn-pure btn-default on-default remove-row clsseliminar'' href=''#'' onclick=''javascript: show_modal(','" + ch + "','/Catalogos/Eliminar/Catalogo/" + nombre + "/6/', area_id ,'" + ch + "',',1);return false''><i class=''fas fa-window-close text-danger''></i></a>') as Acciones"+
                                    " FROM area AS A" +
                                    " INNER JOIN persona AS P ON A.id_director=P.clave_interna;",
                 ["sucursales"] = @"SELECT nombre AS Nombre,cod_dynamics AS Codigo,
                                    CONCAT('<a href=''#'' data-toggle=''tooltip'' data-original-title=''Editar'' onclick=''javascript: show_modal(','" + ch + "','/Catalogos/Editar/" + nombre + "/', sucursal_id,'','" + ch + "',',3);return false''  class=''btn btn-sm btn-icon btn-pure btn-default on-default edit-row clsseditar''  ><i class=''fas fa-pencil-alt text-inverse m-r-10''></i></a>',"+
                                    "'<a data-toggle=''tooltip'' data-original-title=''Eliminar'' class=''btn btn-sm btn-icon btn-pure btn-default on-default remove-row clsseliminar'' href=''#'' onclick=''javascript: show_modal(','" + ch + "','/Catalogos/Eliminar/Catalogo/" + nombre + "/9/', sucursal_id ,'" + ch + "',',1);return false''><i class=''fas fa-window-close text-danger''></i></a>') as Acciones" +
                                    " FROM sucursales AS S;",
                 ["puestos"] = @"SELECT nombre AS Nombre,cod_espirit AS Codigo,
                                    CONCAT('<a href=''#'' data-toggle=''tooltip'' data-original-title=''Editar'' onclick=''javascript: show_modal(','" + ch + "','/Catalogos/Editar/" + nombre + "/', id_puesto,'','" + ch + "',',3);return false''  class=''btn btn-sm btn-icon btn-pure btn-default on-default edit-row clsseditar''  ><i class=''fas fa-pencil-alt text-inverse m-r-10''></i></a>',"+
                                    "'<a data-toggle=''tooltip'' data-original-title=''Eliminar'' class=''btn btn-sm btn-icon btn-pure btn-default on-default remove-row clsseliminar'' href=''#'' onclick=''javascript: show_modal(','" + ch + "','/Catalogos/Eliminar/Catalogo/" + nombre + "/8/', id_puesto ,'" + ch + "',',1);return false''><i class=''fas fa-window-close text-danger''></i></a>') as Acciones" +
                                    " FROM puestos AS P;",
                 ["departamento"] = @"SELECT D.nombre AS Departamento,IFNULL((SELECT nombre FROM departamento WHERE D.id_departamento_padre=departamento_id),'') AS 'Departamento Superiror',A.nombre AS Area ,CONCAT(P.paterno,' ',P.materno, ' ' ,P.nombre) AS Responsable,
                                    CONCAT('<a href=''#'' data-toggle=''tooltip'' data-original-title=''Editar'' onclick=''javascript: show_modal(','" + ch + "','/Catalogos/Editar/" + nombre + "/', D.departamento_id,'','" + ch + "',',3);return false''  class=''btn btn-sm btn-icon btn-pure btn-default on-default edit-row clsseditar''  ><i class=''fas fa-pencil-alt text-inverse m-r-10''></i></a>',"+
                                    "'<a data-toggle=''tooltip'' data-original-title=''Eliminar'' class=''btn btn-sm btn-icon btn-pure btn-default on-default remove-row clsseliminar'' href=''#'' onclick=''javascript: show_modal(','" + ch + "','/Catalogos/Eliminar/Catalogo/" + nombre + "/7/', D.departamento_id ,'" + ch + "',',1);return false''><i class=''fas fa-window-close text-danger''></i></a>') as Acciones"+
                                    " FROM departamento AS D" +
                                    " INNER JOIN area AS A ON D.area_id =A.area_id" +
                                    " INNER JOIN persona AS P ON D.id_responsable=P.clave_interna",
                 ["ubicacion_activos"] = @"SELECT AdDiv as ID,AdDivDsc as Descripcion,
                                            CONCAT('<a href=''#'' data-toggle=''tooltip'' data-original-title=''Editar'' onclick=''javascript: show_modal(','" + ch + "','/Catalogos/Editar/" + nombre + "/', UA.id,'','" + ch + "',',3);return false''  class=''btn btn-sm btn-icon btn-pure btn-default on-default edit-row clsseditar''  ><i class=''fas fa-pencil-alt text-inverse m-r-10''></i></a>',"+
                                            "'<a data-toggle=''tooltip'' data-original-title=''Eliminar'' class=''btn btn-sm btn-icon btn-pure btn-default on-default remove-row clsseliminar'' href=''#'' onclick=''javascript: show_modal(','" + ch + "','/Catalogos/Eliminar/Catalogo/" + nombre + "/10/', UA.id ,'" + ch + "',',1);return false''><i class=''fas fa-window-close text-danger''></i></a>') as Acciones" +
                                            " FROM  ubicacion_activos AS UA",
                 ["motivos"] = @"select M.nombre as Nombre,M.descripcion as Descripcion ,
                                    CONCAT('<a href=''#'' data-toggle=''tooltip'' data-original-title=''Editar'' onclick=''javascript: show_modal(','" + ch + "','/Catalogos/Editar/" + nombre + "/', id,'','" + ch + "',',3);return false''  class=''btn btn-sm btn-icon btn-pure btn-default on-default edit-row clsseditar''  ><i class=''fas fa-pencil-alt text-inverse m-r-10''></i></a>',"+
                                    "'<a data-toggle=''tooltip'' data-original-title=''Eliminar'' class=''btn btn-sm btn-icon btn-pure btn-default on-default remove-row clsseliminar'' href=''#'' onclick=''javascript: show_modal(','" + ch + "','/Catalogos/Eliminar/Catalogo/" + nombre + "/12/', id ,'" + ch + "',',1);return false''><i class=''fas fa-window-close text-danger''></i></a>') as Acciones" +
                                    " from motivos as M;",
                 ["notificaciones"] = @"select N.nombre as Nombre,N.descripcion as Descripcion ,
                                    CONCAT('<a href=''#'' data-toggle=''tooltip'' data-original-title=''Editar'' onclick=''javascript: show_modal(','" + ch + "','/Catalogos/Editar/" + nombre + "/', id,'','" + ch + "',',3);return false''  class=''btn btn-sm btn-icon btn-pure btn-default on-default edit-row clsseditar''  ><i class=''fas fa-pencil-alt text-inverse m-r-10''></i></a>',"+
                                    "'<a data-toggle=''tooltip'' data-original-title=''Eliminar'' class=''btn btn-sm btn-icon btn-pure btn-default on-default remove-row clsseliminar'' href=''#'' onclick=''javascript: show_modal(','" + ch + "','/Catalogos/Eliminar/Catalogo/" + nombre + "/13/', id ,'" + ch + "',',1);return false''><i class=''fas fa-window-close text-danger''></i></a>') as Acciones" +
                                    " from notificaciones as N;",
                 ["autorizadores"] = @"SELECT CONCAT(P.paterno,' ',P.materno, ' ' ,P.nombre) AS Autorizador,A.Descripcion,
                                            CONCAT('<a href=''#'' data-toggle=''tooltip'' data-original-title=''Editar'' onclick=''javascript: show_modal(','" + ch + "','/Catalogos/Editar/" + nombre + "/', id,'','" + ch + "',',3);return false''  class=''btn btn-sm btn-icon btn-pure btn-default on-default edit-row clsseditar''  ><i class=''fas fa-pencil-alt text-inverse m-r-10''></i></a>',"+
                                        "'<a data-toggle=''tooltip'' data-original-title=''Eliminar'' class=''btn btn-sm btn-icon btn-pure btn-default on-default remove-row clsseliminar'' href=''#'' onclick=''javascript: show_modal(','" + ch + "','/Catalogos/Eliminar/Catalogo/" + nombre + "/14/', id ,'" + ch + "',',1);return false''><i class=''fas fa-window-close text-danger''></i></a>') as Acciones" +
                                        " FROM autorizadores AS A" +
                                        " INNER JOIN persona AS P ON A.id_persona=P.persona_id;",
                 ["dictaminadores"] = @"SELECT CONCAT(P.paterno,' ',P.materno, ' ' ,P.nombre) AS Dictaminador,D.Descripcion,
                                         CONCAT('<a href=''#'' data-toggle=''tooltip'' data-original-title=''Editar'' onclick=''javascript: show_modal(','" + ch + "','/Catalogos/Editar/" + nombre + "/', id,'','" + ch + "',',3);return false''  class=''btn btn-sm btn-icon btn-pure btn-default on-default edit-row clsseditar''  ><i class=''fas fa-pencil-alt text-inverse m-r-10''></i></a>',"+
                                        "'<a data-toggle=''tooltip'' data-original-title=''Eliminar'' class=''btn btn-sm btn-icon btn-pure btn-default on-default remove-row clsseliminar'' href=''#'' onclick=''javascript: show_modal(','" + ch + "','/Catalogos/Eliminar/Catalogo/" + nombre + "/15/', id ,'" + ch + "',',1);return false''><i class=''fas fa-window-close text-danger''></i></a>') as Acciones" +
                                        " FROM dictaminadores AS D" +
                                        " INNER JOIN persona AS P ON D.id_persona=P.persona_id;",
                 ["categorias"] = @"select id,nombre as categoria,CONCAT('<a href=''#'' data-toggle=''tooltip'' data-original-title=''Editar'' onclick=''javascript: show_modal(','" + ch + "','/Catalogos/Editar/" + nombre + "/', id,'','" + ch + "',',3);return false''  class=''btn btn-sm btn-icon btn-pure btn-default on-default edit-row clsseditar''  ><i class=''fas fa-pencil-alt text-inverse m-r-10''></i></a>',"+
                                    "'<a data-toggle=''tooltip'' data-original-title=''Eliminar'' class=''btn btn-sm btn-icon btn-pure btn-default on-default remove-row clsseliminar'' href=''#'' onclick=''javascript: show_modal(','" + ch + "','/Catalogos/Eliminar/Catalogo/" + nombre + "/11/', id ,'" + ch + "',',1);return false''><i class=''fas fa-window-close text-danger''></i></a>') as Acciones" +
                                     " from categoria;",
                 ["misactivos"] = @"SET lc_time_names = 'es_ES';select activo AS Activo,descripcion AS Descripcion,CONCAT(P.paterno,' ',P.materno,' ' ,P.nombre) AS Nombre,DATE_FORMAT(AB.fecha_compra,'%d - %b - %Y') as 'Fecha de compra',DATE_FORMAT(AB.f_alta,'%d - %b - %Y') as 'Fecha de alta',UA.AdDivDsc AS Ubicacion,
							CONCAT(CONCAT('<a href=''#'' data-toggle=''tooltip'' data-original-title=''Editar'' onclick=''javascript: show_modal(', '" + ch + @"', '/Catalogos/Ver/Activo/', AB.id, '', '" + ch + @"', ',3);return false''  class=''btn waves-effect waves-light btn-outline-info clssver''  ><i class=''mdi mdi-eye-outline''></i></a>',' ' )," +
                             @"case WHEN AB.status= 2 then concat('<a href=''#'' data-toggle=''tooltip'' data-original-title=''Editar'' onclick=''javascript: show_modal(', '" + ch + "', '/Catalogos/Editar/" + nombre + "/', AB.id, '', '" + ch + "', ',3);return false''  class=''btn waves-effect waves-light btn-outline-success clsseditar''  ><i class=''fa fa-share''></i></a>') else '' end) as Acciones"+
							 " from activos_base AS AB"+
							 " INNER JOIN persona AS P ON P.clave_interna=AB.id_clave_interna"+
							 " INNER JOIN categoria AS C ON C.id=AB.id_categoria"+
                             " INNER JOIN ubicacion_activos AS UA ON AB.AdDiv=UA.AdDiv"+
							 " WHERE  P.persona_id=@iduser and AB.status not in(10);" +
                                   "",
                 ["misbajas"] = @"select activo AS Activo,descripcion AS Descripcion,CONCAT(P.paterno,' ',P.materno,' ' ,P.nombre) AS Nombre,DATE_FORMAT(AB.fecha_compra,'%d - %b - %Y') as 'Fecha de compra',DATE_FORMAT(AB.f_alta,'%d - %b - %Y') as 'Fecha de alta',UA.AdDivDsc AS Ubicacion,
                                    CONCAT('<a href=''#'' data-toggle=''tooltip'' data-original-title=''Editar'' onclick=''javascript: show_modal(', '" + ch + @"', '/Catalogos/Ver/Activo/', AB.id, '', '" + ch + @"', ',3);return false''  class=''btn waves-effect waves-light btn-outline-info clssver''  ><i class=''mdi mdi-eye-outline''></i></a>') as Ver
                                        from activos_base AS AB
                                        INNER JOIN persona AS P ON P.clave_interna=AB.id_clave_interna
                                        INNER JOIN categoria AS C ON C.id=AB.id_categoria
                                        INNER JOIN ubicacion_activos AS UA ON AB.AdDiv=UA.AdDiv
                                        WHERE AB.status=10  and P.persona_id=@iduser;" +
                                   "",
                 ["activosasignados"] = @"SET lc_time_names = 'es_ES'; select activo AS Activo,descripcion AS Descripcion,CONCAT(P.paterno,' ',P.materno,' ' ,P.nombre) AS Asigno,SA.nombre AS Estatus,DATE_FORMAT(AB.fecha_compra,'%d - %b - %Y') as 'Fecha de compra',DATE_FORMAT(AB.f_alta,'%d - %b - %Y') as 'Fecha de alta',UA.AdDivDsc AS Ubicacion,
						 CONCAT('<a href=''#'' data-toggle=''tooltip'' data-original-title=''Editar'' onclick=''javascript: show_modal(', '" + ch + @"', '/Catalogos/Ver/Activo/', AB.id, '', '" + ch + @"', ',3);return false''  class=''btn waves-effect waves-light btn-outline-info clssver''  ><i class=''mdi mdi-eye-outline''></i></a>',' ' ,'<a href=''#'' data-toggle=''tooltip'' data-original-title=''Editar'' onclick=''javascript: show_modal(', '" + ch + "', '/Catalogos/Editar/" + nombre + "/', AB.id, '', '" + ch + "', ',3);return false''  class=''btn waves-effect waves-light btn-outline-success clsseditar''  ><i class=''fa fa-share''></i></a>') \n" +
                                         @"as Acciones" +
                                        @"        from activos_base AS AB
                                        INNER JOIN persona AS P ON P.clave_interna = AB.id_clave_interna
                                        INNER JOIN categoria AS C ON C.id = AB.id_categoria
                                        INNER JOIN status_inventario AS SA ON AB.status = SA.id
                                        LEFT JOIN ubicacion_activos AS UA ON AB.AdDiv=UA.AdDiv
                                        WHERE AB.status in (1) and AB.id_clave_interna_asignado = @clave_interna;",
                 ["transferencias_entrada"] = @"SET lc_time_names = 'es_ES'; select activo AS Activo,descripcion AS Descripcion,CONCAT(P.paterno,' ',P.materno,' ' ,P.nombre) AS Transfiere,SA.nombre AS Estatus,DATE_FORMAT(AB.fecha_compra,'%d - %b - %Y') as 'Fecha de compra',DATE_FORMAT(AB.f_alta,'%d - %b - %Y') as 'Fecha de alta',UA.AdDivDsc AS Ubicacion,
						 CONCAT('<a href=''#'' data-toggle=''tooltip'' data-original-title=''Editar'' onclick=''javascript: show_modal(', '" + ch + @"', '/Catalogos/Ver/Activo/', AB.id, '', '" + ch + @"', ',3);return false''  class=''btn waves-effect waves-light btn-outline-info clssver''  ><i class=''mdi mdi-eye-outline''></i></a>',' ','<a href=''#'' data-toggle=''tooltip'' data-original-title=''Editar'' onclick=''javascript: show_modal(', '" + ch + "', '/Catalogos/Editar/" + nombre + "/', AB.id, '', '" + ch + "', ',3);return false''  class=''btn waves-effect waves-light btn-outline-success clsseditar''  ><i class=''fa fa-share''></i></a>') as Acciones\r\n" +
                                    @"from activos_base AS AB
                                        INNER JOIN persona AS P ON P.clave_interna=AB.id_clave_interna
                                        INNER JOIN categoria AS C ON C.id=AB.id_categoria
                                        INNER JOIN status_inventario AS SA ON AB.status=SA.id
                                        INNER JOIN ubicacion_activos AS UA ON AB.AdDiv=UA.AdDiv
                                        WHERE AB.status in (4) and AB.id_clave_interna_asignado=@clave_interna;",
                 ["tranasferencia_rechazada"] = @"SET lc_time_names = 'es_ES'; select activo AS Activo,descripcion AS Descripcion,CONCAT(PA.paterno,' ',PA.materno,' ' ,PA.nombre) AS Rechazo,SA.nombre AS Estatus,DATE_FORMAT(AB.fecha_compra,'%d - %b - %Y') as 'Fecha de compra',DATE_FORMAT(AB.f_alta,'%d - %b - %Y') as 'Fecha de alta',UA.AdDivDsc AS Ubicacion,
						 CONCAT('<a href=''#'' data-toggle=''tooltip'' data-original-title=''Editar'' onclick=''javascript: show_modal(', '" + ch + @"', '/Catalogos/Ver/Activo/', AB.id, '', '" + ch + @"', ',3);return false''  class=''btn waves-effect waves-light btn-outline-info clssver''  ><i class=''mdi mdi-eye-outline''></i></a>',' ','<a href=''#'' data-toggle=''tooltip'' data-original-title=''Editar'' onclick=''javascript: show_modal(', '" + ch + "', '/Catalogos/Editar/" + nombre + "/', AB.id, '', '" + ch + "', ',3);return false''  class=''btn waves-effect waves-light btn-outline-success clsseditar''  ><i class=''fa fa-share''></i></a>') as Acciones\r\n" +
                                    @"from activos_base AS AB
                                        INNER JOIN persona AS P ON P.clave_interna=AB.id_clave_interna
                                        INNER JOIN persona AS PA ON PA.clave_interna=AB.id_clave_interna_asignado
                                        INNER JOIN categoria AS C ON C.id=AB.id_categoria
                                        INNER JOIN status_inventario AS SA ON AB.status=SA.id
                                        INNER JOIN ubicacion_activos AS UA ON AB.AdDiv=UA.AdDiv
                                        WHERE AB.status in (5) and P.persona_id=@iduser;",
                 ["transferencia_salida"] = @"SET lc_time_names = 'es_ES'; select activo AS Activo,descripcion AS Descripcion,CONCAT(PA.paterno,' ',PA.materno,' ' ,PA.nombre) AS 'Tansferido a',DATE_FORMAT(AB.fecha_compra,'%d - %b - %Y') as 'Fecha de compra',DATE_FORMAT(AB.f_alta,'%d - %b - %Y') as 'Fecha de alta',UA.AdDivDsc AS Ubicacion, CONCAT('<a href=''#'' data-toggle=''tooltip'' data-original-title=''Editar'' onclick=''javascript: show_modal(', '" + ch + @"', '/Catalogos/Ver/Activo/', AB.id, '', '" + ch + @"', ',3);return false''  class=''btn waves-effect waves-light btn-outline-info clssver''  ><i class=''mdi mdi-eye-outline''></i></a>') as Ver
									from activos_base AS AB
                                        INNER JOIN persona AS P ON P.clave_interna=AB.id_clave_interna
                                        INNER JOIN persona AS PA ON PA.clave_interna=AB.id_clave_interna_asignado
                                        INNER JOIN categoria AS C ON C.id=AB.id_categoria
                                        INNER JOIN status_inventario AS SA ON AB.status=SA.id
                                        INNER JOIN ubicacion_activos AS UA ON AB.AdDiv=UA.AdDiv
                                        WHERE AB.status in (4) and P.persona_id=@iduser;",
                 ["misactivos_colaborador"] = @"SELECT activo AS Activo,descripcion AS Descripcion,CONCAT(P.paterno,' ',P.materno,' ' ,P.nombre) AS Nombre,DATE_FORMAT(AB.fecha_compra,'%d - %b - %Y') as 'Fecha de compra',DATE_FORMAT(AB.f_alta,'%d - %b - %Y') as 'Fecha de alta',UA.AdDivDsc AS Ubicacion,UA.AdDivDsc AS Ubicacion
											FROM activos_base AS AB
											INNER JOIN persona AS P ON P.clave_interna=AB.id_clave_interna
											INNER JOIN categoria AS C ON C.id=AB.id_categoria
                                            INNER JOIN ubicacion_activos AS UA ON AB.AdDiv=UA.AdDiv
											WHERE AB.status=2 and P.jefe_id IN (SELECT persona.persona_id FROM persona WHERE persona_id =  @iduser);",
                 ["rechazados"] = @" SET lc_time_names = 'es_ES'; select activo AS Activo,descripcion AS Descripcion,CONCAT(PA.paterno,' ',PA.materno,' ' ,PA.nombre) AS Rechazo,DATE_FORMAT(AB.fecha_compra,'%d - %b - %Y') as 'Fecha de compra',DATE_FORMAT(AB.f_alta,'%d - %b - %Y') as 'Fecha de alta',UA.AdDivDsc AS Ubicacion,
						CONCAT('<a href=''#'' data-toggle=''tooltip'' data-original-title=''Editar'' onclick=''javascript: show_modal(', '" + ch + @"', '/Catalogos/Ver/Activo/', AB.id, '', '" + ch + @"', ',3);return false''  class=''btn waves-effect waves-light btn-outline-info clssver''  ><i class=''mdi mdi-eye-outline''></i></a>',' ','<a href=''#'' data-toggle=''tooltip'' data-original-title=''Editar'' onclick=''javascript: show_modal(', '" + ch + "', '/Catalogos/Editar/" + nombre + "/', AB.id, '', '" + ch + "', ',3);return false''  class=''btn waves-effect waves-light btn-outline-success clsseditar''  ><i class=''fas fa-share''></i></a>') as Acciones\r\n" +
                                    @"from activos_base AS AB
										INNER JOIN persona AS P ON P.clave_interna=AB.id_clave_interna
                                        INNER JOIN persona AS PA ON PA.clave_interna=AB.id_clave_interna_asignado
										INNER JOIN categoria AS C ON C.id=AB.id_categoria
                                        LEFT JOIN ubicacion_activos AS UA ON AB.AdDiv=UA.AdDiv
										WHERE AB.status=3 and P.persona_id=@iduser;",
                 ["auditoria_activos"] = @"select Numero_Recepcion,Linea_Articuloen_Recepcion,ID_Articulo,Fecha_Recepcion from activos_base 
                                           where Numero_Recepcion=@nrecepcion and Fecha_Recepcion=@fecha_recepcion",
                 ["auditoria_activos_dynamics"] = @"select LTRIM(RTRIM([Numero_Recepcion])) AS Numero_Recepcion,LTRIM(RTRIM([Linea_Articuloen_Recepcion])) AS Linea_Articuloen_Recepcion,LTRIM(RTRIM([ID_Articulo])) AS ID_Articulo,LTRIM(RTRIM([Descripcion_Articulo])) AS Descripcion_Articulo,convert(varchar, Fecha_Recepcion, 112) AS Fecha_Recepcion,LTRIM(RTRIM([Precio_Unitario])) AS Precio_Unitario,concat('<span class=''glyphicon glyphicon-remove'' ','aria-hidden=''true''></span>')  AS Registrado from DYNAMICS.ZALDANEX.DBO.PELVANO_Requisiciones
                                           where Numero_Recepcion=@nrecepcion and Fecha_Recepcion=@fecha_recepcion",
                 ["autorizar"] = @"SET lc_time_names = 'es_ES'; SELECT activo AS Activo,descripcion AS Descripcion,CONCAT(P.paterno,' ',P.materno,' ' ,P.nombre) AS Solicitante,group_concat(concat('<a href=''/uploads/pdf/',DD.name,DD.extension,''' target=''_blank''>Doc</a>')) as Documento,DATE_FORMAT(AB.fecha_compra,'%d - %b - %Y') as 'Fecha de compra',DATE_FORMAT(AB.f_alta,'%d - %b - %Y') as 'Fecha de alta',UA.AdDivDsc AS Ubicacion,
                                    CONCAT('<a href=''#'' data-toggle=''tooltip'' data-original-title=''Editar'' onclick=''javascript: show_modal(', '" + ch + @"', '/Catalogos/Ver/Activo/', AB.id, '', '" + ch + @"', ',3);return false''  class=''btn waves-effect waves-light btn-outline-info clssver''  ><i class=''mdi mdi-eye-outline''></i></a>',' ','<a href=''#'' data-toggle=''tooltip'' data-original-title=''Editar'' onclick=''javascript: show_modal(', '" + ch + "', '/Catalogos/Editar/" + nombre + "/', AB.id, '', '" + ch + "', ',3);return false''  class=''btn waves-effect waves-light btn-outline-success clssver''  ><i class=''fas fa-share''></i></a>') as Acciones" +
                                        @"	FROM activos_base AS AB
										INNER JOIN persona AS P ON P.clave_interna=AB.id_clave_interna
										INNER JOIN categoria AS C ON C.id=AB.id_categoria
                                    INNER JOIN ubicacion_activos AS UA ON AB.AdDiv=UA.AdDiv
                                    left JOIN detalle_ducumentos AS DD ON AB.id=DD.id_asing  
                                    INNER JOIN departamentosxlocacion AS DPL ON P.departamento_id=DPL.id
                                    inner join departamento as D on DPL.id_departamento=D.departamento_id
                                    inner join area AS A on D.area_id=A.area_id
                                    where AB.status = 9 AND A.id_director=@clave_interna                
                                                          group by AB.id, activo, descripcion, CONCAT(P.paterno, ' ', P.materno, ' ', P.nombre), AB.fecha_compra, AB.f_alta, UA.AdDivDsc;",
                 ["bajas_transito"] = @"SET lc_time_names = 'es_ES'; SELECT activo AS Activo,descripcion AS Descripcion,CONCAT(PA.paterno,' ',PA.materno,' ' ,PA.nombre) AS Autorizador,DATE_FORMAT(AB.fecha_compra,'%d - %b - %Y') as 'Fecha de compra',DATE_FORMAT(AB.f_alta,'%d - %b - %Y') as 'Fecha de alta',UA.AdDivDsc AS Ubicacion,
                                    CONCAT('<a href=''#'' data-toggle=''tooltip'' data-original-title=''Editar'' onclick=''javascript: show_modal(', '" + ch + @"', '/Catalogos/Ver/Activo/', AB.id, '', '" + ch + @"', ',3);return false''  class=''btn waves-effect waves-light btn-outline-info clssver''  ><i class=''mdi mdi-eye-outline''></i></a>') as Ver
									FROM activos_base AS AB
									INNER JOIN persona AS P ON P.clave_interna=AB.id_clave_interna
                                    INNER JOIN persona AS PA ON PA.persona_id =P.jefe_id
									INNER JOIN categoria AS C ON C.id=AB.id_categoria
                                    INNER JOIN ubicacion_activos AS UA ON AB.AdDiv=UA.AdDiv
									WHERE AB.status=9 and P.persona_id IN (SELECT persona.persona_id FROM persona WHERE persona_id =  @iduser);",
                ["bajas_rechazadas"] = @"SET lc_time_names = 'es_ES'; select activo AS Activo,descripcion AS Descripcion,CONCAT(PA.paterno,' ',PA.materno,' ' ,PA.nombre) AS 'Rechazado ',SA.nombre AS Estatus,DATE_FORMAT(AB.fecha_compra,'%d - %b - %Y') as 'Fecha de compra',DATE_FORMAT(AB.f_alta,'%d - %b - %Y') as 'Fecha de alta',UA.AdDivDsc AS Ubicacion,
						 CONCAT('<a href=''#'' data-toggle=''tooltip'' data-original-title=''Editar'' onclick=''javascript: show_modal(', '" + ch + @"', '/Catalogos/Ver/Activo/', AB.id, '', '" + ch + @"', ',3);return false''  class=''btn waves-effect waves-light btn-outline-info clssver''  ><i class=''mdi mdi-eye-outline''></i></a>',' ','<a href=''#'' data-toggle=''tooltip'' data-original-title=''Editar'' onclick=''javascript: show_modal(', '" + ch + "', '/Catalogos/Editar/" + nombre + "/', AB.id, '', '" + ch + "', ',3);return false''  class=''btn waves-effect waves-light btn-outline-success clssver clsseditar''  ><i class=''fa fa-share''></i></a>') as Acciones\r\n" +
                                        @"from activos_base AS AB
                                        INNER JOIN persona AS P ON P.clave_interna=AB.id_clave_interna
                                        INNER JOIN persona AS PA ON PA.persona_id =P.jefe_id
                                        INNER JOIN categoria AS C ON C.id=AB.id_categoria
                                        INNER JOIN status_inventario AS SA ON AB.status=SA.id
                                        INNER JOIN ubicacion_activos AS UA ON AB.AdDiv=UA.AdDiv
                                        WHERE AB.status in (8) and P.persona_id=@iduser;",
                ["logactivo"] = @"SELECT concat(PO.paterno,' ',PO.materno,' ' ,PO.nombre) as Origen,SI.comentario as Status,concat(PD.paterno,' ',PD.materno,' ' ,PD.nombre) as Destino,HA.descripcion as Comentario,HA.created as 'Fecha y Hora' FROM activos_base AS AB
                                        LEFT JOIN hitorial_activos_status_emp AS HA ON AB.id = HA.id_activo
                                        LEFT JOIN status_inventario AS SI ON HA.status=SI.id
                                        LEFT JOIN persona AS PO ON HA.id_empleado=PO.persona_id
                                        LEFT JOIN persona AS PD ON HA.id_empleado_destino=PD.persona_id
                                        WHERE AB.ID=@id_activo order by HA.id desc;",
                ["alta_transito"] = @"
                                        select activo AS Activo,descripcion AS Descripcion,CONCAT(PA.paterno,' ',PA.materno,' ' ,PA.nombre) AS Asignado,DATE_FORMAT(AB.fecha_compra,'%d - %b - %Y') as 'Fecha de compra',DATE_FORMAT(AB.f_alta,'%d - %b - %Y') as 'Fecha de alta',UA.AdDivDsc AS Ubicacion,
                                    CONCAT('<a href=''#'' data-toggle=''tooltip'' data-original-title=''Editar'' onclick=''javascript: show_modal(', '" + ch + @"', '/Catalogos/Ver/Activo/', AB.id, '', '" + ch + @"', ',3);return false''  class=''btn waves-effect waves-light btn-outline-info clssver''  ><i class=''mdi mdi-eye-outline''></i></a>') as Ver
                                        from activos_base AS AB
                                        INNER JOIN persona AS P ON P.clave_interna=AB.id_clave_interna
                                        INNER JOIN persona AS PA ON PA.clave_interna=AB.id_clave_interna_asignado
                                        INNER JOIN categoria AS C ON C.id=AB.id_categoria
                                        LEFT JOIN ubicacion_activos AS UA ON AB.AdDiv=UA.AdDiv
                                        WHERE AB.status=1  and P.persona_id=@iduser;",
                ["departamentosxlocacion"] = @"select S.nombre AS Locacion,A.nombre AS Area,concat(D.nombre ,ifnull(concat(' (',(SELECT nombre FROM departamento WHERE D.id_departamento_padre=departamento_id),')'),'')) AS Departamento, concat(P.paterno, ' ',P.materno, ' ',P.nombre) AS Responsable,
                                            CONCAT('<a href=''#'' data-toggle=''tooltip'' data-original-title=''Editar'' onclick=''javascript: show_modal(','" + ch + "','/Catalogos/Editar/" + nombre + "/', DXL.id,'','" + ch + "',',3);return false''  class=''btn btn-sm btn-icon btn-pure btn-default on-default edit-row clsseditar''  ><i class=''fas fa-pencil-alt text-inverse m-r-10''></i></a>',"+
                                            "'<a data-toggle=''tooltip'' data-original-title=''Eliminar'' class=''btn btn-sm btn-icon btn-pure btn-default on-default remove-row clsseliminar'' href=''#'' onclick=''javascript: show_modal(','" + ch + "','/Catalogos/Eliminar/Catalogo/" + nombre + "/36/', DXL.id ,'" + ch + "',',1);return false''><i class=''fas fa-window-close text-danger''></i></a>') as Acciones" +
                                            " from departamentosxlocacion as DXL" +
                                            " INNER JOIN sucursales AS S on DXL.id_sucursal=S.sucursal_id" +
                                            " INNER JOIN departamento AS D ON DXL.id_departamento=D.departamento_id" +
                                            " INNER JOIN area AS A ON D.area_id =A.area_id" +
                                            " INNER JOIN persona AS P ON DXL.id_resposable=P.clave_interna"+
                                           " order by S.nombre;",
                 ["visitas"] = @"select V.nombre AS Nombre, V.datestart as Fecha, V.timeStart AS Hora,V.access AS Cantidad,V.anfitrion as Anfitrion,CONCAT(P.paterno,' ',P.materno,' ' ,P.nombre)  AS Organizador,
                                        CONCAT('<a href=''#'' data-toggle=''tooltip'' data-original-title=''Editar'' onclick=''javascript: show_modal(','" + ch + "','/Catalogos/Editar/" + nombre + "/', id,'','" + ch + "',',3);return false''  class=''btn btn-sm btn-icon btn-pure btn-default on-default edit-row clsseditar''  ><i class=''fas fa-pencil-alt text-inverse m-r-10''></i></a>',"+
                                        "'<a data-toggle=''tooltip'' data-original-title=''Eliminar'' class=''btn btn-sm btn-icon btn-pure btn-default on-default remove-row clsseliminar'' href=''#'' onclick=''javascript: show_modal(', '" + ch + "', '/Catalogos/Eliminar/Catalogo/" + nombre + "/38/', id ,'" + ch + "',',1);return false''><i class=''fas fa-window-close text-danger''></i></a>') as Acciones" +
                                        " from visitas as V"+
                                        " inner join persona as P ON P.persona_id=V.id_user;",
                 ["visitasapi"] = @"select V.id AS ID, V.nombre AS Nombre,V.comentario as Nota ,V.timeStart AS Hora,V.access AS Cantidad,V.anfitrion AS Anfitrion,CONCAT(P.paterno,' ',P.materno,' ' ,P.nombre)  AS Organizador from visitas AS V
                                        inner join persona as P ON P.persona_id=V.id_user
                                        where datestart=@fecha and idEstatusCitas=@status;",
            };



                // JObject's indexer returns null for a name with no entry, so ToString throws and
                // control moves to the catch. For a match, ToString on the string JValue gives the
                // raw SQL without JSON quotes. Entries that start with SET lc_time_names =
                // 'es_ES'; are two statements: the first sets the session locale so that %b in
                // DATE_FORMAT prints Spanish month abbreviations. The executor must therefore
                // accept multi-statement text, and the only result set comes from the SELECT.
                // Placeholders differ by entry (@iduser, @clave_interna, @nrecepcion with
                // @fecha_recepcion, @id_activo, @fecha with @status), and each must be bound to
                // match its entry.
                return jo[nombre].ToString();
            }catch(Exception ex)
            {
                // nombre can arrive null, so it is first coalesced to an empty string. Backslashes
                // and single quotes are then doubled because the name is spliced into a
                // single-quoted SQL literal. MySQL by default treats a backslash there as an
                // escape, and a lone quote would end the literal. For example, a name of o'k\x
                // becomes o''k\\x, which the literal reads back as o'k\x.
                string nombreSeguro = (nombre ?? "").Replace("\\", "\\\\").Replace("'", "''");
                // Returns a query that reads no table. It yields one row with a single column,
                // Nombre, holding the message, so a caller that runs whatever text it receives
                // still gets a displayable result for an unknown name. For nombre "xyz" the text
                // is SELECT 'No existe la consulta de Catalogos: xyz ' AS Nombre, and the space
                // before the closing quote stays in the returned value. This text references no
                // parameters.
                return "SELECT 'No existe la consulta de Catalogos: " + nombreSeguro + " ' AS Nombre";
            }
        }
    }
}
