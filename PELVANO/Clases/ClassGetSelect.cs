/*
 * Returns the text of a named read query from a JObject rebuilt on each call, as the insert and
 * delete lookups do. Most entries are MySQL: they fetch one row by @id, list id/nombre pairs, or
 * count rows into a cont column. slectrequisiciones is written in SQL Server syntax, unlike the
 * MySQL functions used elsewhere. selectvisita runs an UPDATE before its SELECT, and Activo sets a
 * session variable first, so the command must accept several statements. An unknown or null name
 * ends in the catch, which returns a one-row placeholder query.
 */
using System;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
namespace PELVANO.Clases
{
    public class ClassGetSelect
    {
        public string Select(string nombre)
        {
            try
            {
                var result = new JObject();
                // The inner query turns each resource's assignments into 0/1 flags for each
                // distinct denegar/consultar pair. The outer sum then counts allow rows as +1 and
                // deny rows as -1. One allow and one deny, both with ver=1, give ver 0; two allows
                // and one deny give 1.
                result["permisos_gen"] =
                @"select r.id_recurso,r.nom_recurso,sum(if(denegar=0,1,-1)*ver) as ver, 
                                    sum(if(denegar = 0, 1, -1) * eliminar) as eliminar,sum(if(denegar = 0, 1, -1) * agregar) as agregar,sum(if(denegar = 0, 1, -1) * editar) as editar  from( 
                                    select R.idRecursos as id_recurso, R.id_recurso_padre, R.nombre AS nom_recurso, R.url AS referencia,R.icono AS auxiliar, PR.denegar, 
                                    if(sum(PR.consultar) > 0, 1, 0) as ver, if(sum(PR.eliminar) > 0, 1, 0) as eliminar, if(sum(PR.agregar) > 0, 1, 0) as agregar, 
                                    if(sum(PR.editar) > 0, 1, 0) as editar     from recursos AS R 
                                    left join perfilesrecursos AS PR on R.idRecursos = PR.idRecursos 
                                    where PR.id_referencia = @id_usuario  and R.idRecursos = @id_recurso   and R.status = 1 and PR.status = 1
                                    group by R.idRecursos, R.id_recurso_padre, R.nombre, R.url, R.icono, PR.denegar,PR.consultar) r 
                                    group by r.id_recurso ,r.nom_recurso;";

                // Only rows with tipo_recurso 1, tipo_asignacion 2 and consultar=1 are counted,
                // and the commented-out join condition is not applied. HAVING adds -1 for each
                // deny row and the row's ver for every other row. So two allows and one deny sum
                // to 1 and the resource stays; results are ordered by R.orden.
                result["menu"] =
                @"select R.id_recurso, R.id_recurso_padre,R.nom_recurso,R.referencia,R.auxiliar, R.posicion ,R.arrow 
                                from (select R.idRecursos as id_recurso, R.id_recurso_padre,R.nombre AS nom_recurso,R.url AS referencia,R.icono AS auxiliar,PR.denegar,PR.consultar AS ver, R.orden AS posicion,R.arrow 
                                from persona AS U 
                                 left join usuariosperfiles AS UP on U.persona_id = UP.idUsuarios 
                                left join perfilesrecursos AS PR on PR.id_referencia = UP.idPerfiles  and PR.tipo_asignacion = 2  -- (PR.id_referencia = U.persona_id and PR.tipo_asignacion = 1) or(PR.id_referencia = UP.idPerfiles  and PR.tipo_asignacion = 2) 
                                left join recursos AS R on R.idRecursos = PR.idRecursos 
                                where PR.id_referencia =@id_usuario and R.tipo_recurso = 1 and PR.consultar = 1 and PR.status = 1  and R.status = 1 -- and R.soloMenu=1  
                                group by R.idRecursos, R.id_recurso_padre,R.nombre,R.url,R.icono,PR.denegar,PR.consultar, R.orden,R.arrow) R  
                                group by R.id_recurso, R.id_recurso_padre,R.nom_recurso,R.referencia,R.auxiliar , R.posicion,R.arrow 
                                having sum(case denegar when 1 then - 1 else ver end) > 0
                                order by R.posicion;";
                // Reads the usuarios table with both user and passwd in the WHERE clause. One row
                // comes back per profile linked through usuariosperfiles.
                result["usuarioslogin"] =
                @"SELECT U.idUsuarios AS id_usuario,U.`user` AS usuario,UP.idPerfiles,U.nombre,P.nombre as nom_perfil ,ifnull(img,'') AS imagen FROM usuarios AS U 
                                    INNER JOIN usuariosperfiles AS UP ON UP.idUsuarios = U.idUsuarios
                                    INNER JOIN perfiles AS P ON UP.idPerfiles=P.idPerfiles
                                    where `user`= @usuario and passwd = @password";
                // Reads persona and filters only on clave_interna. There is no password condition
                // in this query, and the password column is returned. One row comes back per
                // linked profile, with nombrecompleto built as paterno materno nombre.
                result["usuarioslogincpasss"] =
                @"select U.persona_id AS id_usuario,U.clave_interna AS usuario,UP.idPerfiles,concat(U.paterno,' ',U.materno,' ' ,U.nombre) as nombrecompleto,U.nombre,P.nombre as nom_perfil ,ifnull(img,'') AS imagen, password as password from persona  AS U
                                    INNER JOIN usuariosperfiles AS UP ON UP.idUsuarios = U.persona_id
                                    INNER JOIN perfiles AS P ON UP.idPerfiles=P.idPerfiles
                                    where clave_interna= @usuario;";
                result["perfiles"] =
                @"select nombre,descripcion,status  from perfiles where idPerfiles=@id";
                // The aliases codigo and director equal the @codigo and @director parameter names
                // of the area insert.
                result["area"] =
                @"SELECT nombre, cod_dynamics AS codigo,id_director as director FROM area WHERE area_id=@id;";
                result["sucursales"] =
                @"SELECT nombre, cod_dynamics AS codigo FROM sucursales WHERE sucursal_id=@id;";
                result["sucursalesall"] =
                @"select sucursal_id as id,nombre from sucursales;";
                result["puestos"] =
                @"SELECT nombre, cod_espirit AS codigo FROM puestos WHERE id_puesto=@id";
                result["allarea"] =
                @"select area_id as id,nombre from area;";
                // ifnull returns 0 instead of NULL for a missing parent or responsible. The
                // aliases area, departamento and responsable equal the departamento insert
                // parameters.
                result["departamento"] =
                @"SELECT area_id AS area,nombre,ifnull(id_departamento_padre,0) as departamento , ifnull(id_responsable,0) as responsable FROM departamento where departamento_id=@id;";
                // @id is compared with area_id, so this lists the departments of one area.
                result["departamentoall"] =
                @"SELECT departamento_id AS id,nombre FROM departamento where area_id=@id;";
                result["allpuestos"] =
                @"SELECT id_puesto AS id,nombre FROM puestos";
                result["alldepartamentos"] =
                @"SELECT D.departamento_id AS id,concat(D.nombre,' (', A.nombre,')') as nombre FROM departamento AS D
                                            INNER JOIN area AS A ON D.area_id=A.area_id";
                // For department D with parent P in area A, the label reads 'D (P > A)'. With no
                // parent the inner concat is NULL, ifnull gives '', and the label reads 'D (A)'.
                // The inner join on persona keeps only departments whose id_responsable matches a
                // clave_interna.
                result["alldepartamentossub"] =
                @"SELECT D.departamento_id AS id,concat(D.nombre ,' (',ifnull(concat((SELECT nombre FROM departamento WHERE D.id_departamento_padre=departamento_id),' > '),''),A.nombre,')') AS nombre 
                                                FROM departamento AS D
                                                INNER JOIN area AS A ON D.area_id =A.area_id
                                                INNER JOIN persona AS P ON D.id_responsable=P.clave_interna                                               
                                                order by D.nombre;";

                // Same label with the branch appended: 'D (P > A > S)' or 'D (A > S)'. The id is
                // the departamentosxlocacion row, not the department.
                result["alldepartamentosxlocacionsub"] =
                @"select DXL.id AS id, concat(D.nombre ,' (',ifnull(concat((SELECT nombre FROM departamento WHERE D.id_departamento_padre=departamento_id),' > '),''),A.nombre,' > ',S.nombre,')') AS nombre, id_resposable AS responsable
                                            from departamentosxlocacion as DXL
                                            INNER JOIN sucursales AS S on DXL.id_sucursal=S.sucursal_id
                                            INNER JOIN departamento AS D ON DXL.id_departamento=D.departamento_id
                                            INNER JOIN area AS A ON D.area_id =A.area_id
                                            INNER JOIN persona AS P ON DXL.id_resposable=P.clave_interna
                                            order by D.nombre";

                // Location, area and department come back as separate columns. Departamento reads
                // 'D (P)' when there is a parent and plain 'D' when there is not.
                result["alldepartamentosxlocaciondividido"] =
                @" select DXL.id AS id, S.nombre AS Locacion,A.nombre AS Area,concat(D.nombre ,ifnull(concat(' (',(SELECT nombre FROM departamento WHERE D.id_departamento_padre=departamento_id),')'),'')) AS Departamento,  id_resposable AS responsable
                                           from departamentosxlocacion as DXL
                                            INNER JOIN sucursales AS S on DXL.id_sucursal=S.sucursal_id
                                            INNER JOIN departamento AS D ON DXL.id_departamento=D.departamento_id
                                            INNER JOIN area AS A ON D.area_id =A.area_id
                                            INNER JOIN persona AS P ON DXL.id_resposable=P.clave_interna                                           
                                            order by D.nombre;";

                result["perfilesall"] =
                @"SELECT idPerfiles as id,nombre FROM perfiles";
                // The aliases mirror the usuarios insert parameters, and dates come back as
                // yyyy-mm-dd text. The inner join on usuariosperfiles gives one row per profile.
                // The left join keeps people with no QR record, and their imagenqr comes back as
                // ''.
                result["usuarios"] =
                @"SELECT P.paterno AS apellidos,P.materno AS apellidosmat,P.nombre,DATE_FORMAT(P.fecha_nacimiento, '%Y-%m-%d') AS fecha_nacimiento,P.curp,P.nss,DATE_FORMAT(P.fecha_ingreso, '%Y-%m-%d') as fecha_ingreso,P.clave_interna AS usuario,P.departamento_id AS departamentos, P.email AS correo, P.contar_festivos AS festivos
                                    ,P.contar_descansos AS descansos,P.sueldo_diario AS sueldodia,sueldo_mensual AS sueldomes, P.jefe_id as jefedir,id_politica AS tipocol,estado as status,id_puesto AS puestos,IFNULL(P.img,'') AS nameimagen,IFNULL(P.mediaType,'') AS mediaType,
                                    UP.idPerfiles AS perfil,IFNULL(UC.imagenqr,'') AS imagenqr FROM persona AS P
                                     INNER JOIN usuariosperfiles AS UP ON P.persona_id=UP.idUsuarios
                                     LEFT JOIN usuarios_codqr AS UC on P.persona_id=UC.id_usuario
                                    WHERE persona_id=@id";

                result["tipo_internos"] =
                @"select id_tipo as id,nom_tipo as nombre from  tipos_internos";
                result["perfiles_activos"] =
                @"select idPerfiles as id,nombre as nombre from perfiles where status=1";
                result["usuarios_activos"] =
                @"select idUsuarios as id,concat(nombre,' ', apellidos) as nombre  from usuarios where status=1";
                result["recursos_activos"] =
                @"select idRecursos as id,nombre as nombre from recursos where status=1";
                // Both @id and @asignacion must be bound, so the same @id returns different rows
                // for each tipo_asignacion.
                result["permisos"] =
                @"SELECT idperfilesRecursos as id,idRecursos,id_referencia,denegar,consultar,agregar,editar,eliminar,status,tipo_asignacion as tipo  FROM perfilesrecursos where id_referencia=@id and tipo_asignacion=@asignacion";
                // This line also defines the motivos entry.
                result["ubicacion_activos"] =
                @"select AdDiv,AdDivDsc from ubicacion_activos where id=@id"; result["motivos"] = @"select nombre,descripcion,status  from motivos where id=@id";
                result["notificaciones"] =
                @"select nombre,descripcion,status  from notificaciones where id=@id";
                // id is clave_interna, and persona_id is returned in its own column. Rows with
                // clave_interna of 0 or below are left out.
                result["allpersona"] =
                @"SELECT clave_interna AS id,CONCAT(clave_interna,' - ',P.paterno,' ',P.materno, ' ' ,P.nombre) AS nombre, persona_id  FROM persona AS P
                                        WHERE clave_interna>0;";
                result["allcategorias"] =
                @"select id,nombre from categoria";
                result["autorizadores"] =
                @"SELECT id_persona as autorizador,status,descripcion FROM autorizadores WHERE id=@id";
                result["dictaminadores"] =
                @"SELECT id_persona as dictaminador,status,descripcion FROM dictaminadores WHERE id=@id";
                result["categorias"] =
                @"select nombre from categoria where id=@id;";
                // The person is found by clave_interna through @persona_id, not by persona_id.
                result["colaboradorintern"] =
                @"select persona_id as colaborador_id,clave_interna,concat(P.paterno, ' ',P.materno, ' ',P.nombre) AS Colaborador,curp,email from persona AS P where P.clave_interna=@persona_id;";
                // persona.departamento_id is matched against departamentosxlocacion.id, then the
                // chain goes through department and area to id_director. The director's persona
                // row is returned. Because of the left joins, a person with no director still
                // yields a row, with NULL columns.
                result["colaboradorinternjefe"] =
                @"select  PJ.persona_id as colaborador_id,PJ.clave_interna,concat(PJ.paterno, ' ',PJ.materno, ' ',PJ.nombre) AS Colaborador,PJ.curp,PJ.email  from persona as P 
                                                    inner join departamentosxlocacion as DXL ON P.departamento_id=DXL.id
                                                    inner join departamento AS D ON DXL.id_departamento=D.departamento_id
                                                    left join area AS A ON D.area_id=A.area_id
                                                    left JOIN persona AS PJ ON A.id_director=PJ.clave_interna
                                                    where  P.clave_interna=@persona_id;";
                // Bracketed names, LTRIM(RTRIM()), convert(varchar, ..., 112) and a four-part
                // linked-server name are SQL Server syntax. Style 112 gives yyyymmdd text.
                result["slectrequisiciones"] =
                @"select LTRIM(RTRIM([Numero_Recepcion])) AS Numero_Recepcion,LTRIM(RTRIM([Linea_Articuloen_Recepcion])) AS Linea_Articuloen_Recepcion,LTRIM(RTRIM([ID_Articulo])) AS ID_Articulo,LTRIM(RTRIM([Descripcion_Articulo])) AS Descripcion_Articulo,convert(varchar, Fecha_Recepcion, 112) AS Fecha_Recepcion,LTRIM(RTRIM([Precio_Unitario])) AS Precio_Unitario from  DYNAMICS.OPDELPHIAPP.DBO.PELVANO_Requisiciones  where Numero_Recepcion=@Numero_Recepcion and Fecha_Recepcion=@Fecha_Recepcion";
                // Returns the same reception key columns as slectrequisiciones, taken from the
                // local activos_base, for the same @Numero_Recepcion and @Fecha_Recepcion.
                result["slectractivosequisiciones"] =
                @"select Numero_Recepcion,Linea_Articuloen_Recepcion,ID_Articulo,Fecha_Recepcion from activos_base where Numero_Recepcion=@Numero_Recepcion and Fecha_Recepcion=@Fecha_Recepcion";
                // count(*) always returns one row, so conta is 0 when no asset has that code.
                result["buscaactivo"] =
                @"select count(*) as conta from activos_base where activo=@activo";
                // Counts every asset under id_clave_interna except those with status 10. The cont
                // entries below each count one status value, some by id_clave_interna and some by
                // id_clave_interna_asignado.
                result["contactivos"] =
                @"select COUNT(*) as cont from activos_base where id_clave_interna=@clave_interna and status not in(10);";
                result["contalta"] =
                @"select COUNT(*) as cont from activos_base where status=1 and id_clave_interna_asignado=@clave_interna;";
                result["conttranferencia"] =
                @"select COUNT(*) as cont  from activos_base where status=4 and id_clave_interna_asignado=@clave_interna;";
                result["conttranferencia_salida"] =
                @"select COUNT(*) as cont  from activos_base where status=4 and id_clave_interna=@clave_interna;";
                result["conttranferencia_rechazada"] =
                @"select COUNT(*) as cont  from activos_base where status=5 and id_clave_interna=@clave_interna;";
                result["contbajas"] =
                @"select COUNT(*) as cont  from activos_base where status=10 and id_clave_interna=@clave_interna;";
                result["activoclaveinterna"] =
                    @"select id_clave_interna from activos_base where id=@id";
                result["activobasebus"] =
                    @"select * from activos_base where id=@id";
                result["contrechazados"] =
                @"select COUNT(*) as cont  from activos_base where status=3 and id_clave_interna=@clave_interna;";
                result["contbaja_transito"] =
                @"select COUNT(*) as cont  from activos_base where status=9 and id_clave_interna=@clave_interna;";
                // Same status as contalta, but counted by id_clave_interna instead of
                // id_clave_interna_asignado.
                result["alta_transito"] =
                @"select COUNT(*) as cont  from activos_base where status=1 and id_clave_interna=@clave_interna;";
                result["contbaja_rechazada"] =
                @"select COUNT(*) as cont  from activos_base where status=8 and id_clave_interna=@clave_interna;";
                // Counts status-9 assets whose holder's area has @clave_interna as director. The
                // path goes from persona.departamento_id through departamentosxlocacion and
                // departamento to area.
                result["contbaja_autorizar"] =
                @"select COUNT(*) as cont  from activos_base AS AB 
                                                INNER JOIN persona AS P ON P.clave_interna = AB.id_clave_interna
                                                INNER JOIN departamentosxlocacion AS DPL ON P.departamento_id=DPL.id
                                                inner join departamento as D on DPL.id_departamento=D.departamento_id
                                                inner join area AS A on D.area_id=A.area_id
                                                where AB.status = 9 AND A.id_director=@clave_interna ;";
                // The SET runs first so that %b prints Spanish month abbreviations. It changes the
                // session, so later queries on the same connection keep that locale.
                result["Activo"] =
                @"SET lc_time_names = 'es_ES'; select activo, descripcion,DATE_FORMAT(fecha_compra,'%d - %b - %Y') as fecha_compra,DATE_FORMAT(f_alta,'%d - %b - %Y') as f_alta from activos_base where id=@id;";
                result["departamentosxlocacion"] =
                @"select id_sucursal as locacion ,id_departamento as departamento,id_resposable as responsable from departamentosxlocacion where id=@id;";
                result["tipo_colaborador"] =
                @"SELECT id_extra AS id ,tipo_colaborador AS nombre FROM  periodo_extra";
                result["buscaclave"] =
                @"select count( * ) as cont from persona where clave_interna=@usuario";
                result["misactivos"] =
                @"select * from activos_base where id=@id";
                // The text is built from nombre but is returned only when nombre is this key,
                // giving SELECT 'sin asignacion activosasignados ' AS Nombre. The next entry works
                // the same way.
                result["activosasignados"] =
                    "SELECT 'sin asignacion " + nombre + " ' AS Nombre";
                result["transferencias_entrada"] =
                    "SELECT 'sin asignacion " + nombre + " ' AS Nombre";
                result["allubicaciones"] =
                @"select AdDiv as id,AdDivDsc as nombre from ubicacion_activos";
                // cont is above 0 when @clave_interna is the director of at least one area.
                result["contisdirector"] =
                @"SELECT COUNT(*) AS cont FROM area WHERE id_director IS NOT NULL AND id_director=@clave_interna";
                // The UPDATE sets statusespera to 1 for today's visit with this QR code when conta
                // < access, idEstatusCitas is 0 and the start time is within 30 minutes of now.
                // Times are compared as HH:MM text, so at 10:15 the window is 09:45 to 10:45 and a
                // 10:00 start matches. The SELECT then applies the same filters except
                // idEstatusCitas.
                result["selectvisita"] =
                @"UPDATE visitas as VI SET VI.statusespera = 1 where qr_code=@number and conta < access and datestart= date(sysdate()) and (time_format(timeStart, '%H:%i') >=time_format(DATE_ADD(NOW(),INTERVAL -30 MINUTE), '%H:%i') and time_format(timeStart, '%H:%i')<=time_format(DATE_ADD(NOW(),INTERVAL 30 MINUTE), '%H:%i')) and VI.idEstatusCitas=0;
                                        select * from visitas where qr_code=@number and datestart= date(sysdate()) and conta < access and (time_format(timeStart, '%H:%i') >=time_format(DATE_ADD(NOW(),INTERVAL -30 MINUTE), '%H:%i') and time_format(timeStart, '%H:%i')<=time_format(DATE_ADD(NOW(),INTERVAL 30 MINUTE), '%H:%i')) ";
                result["selectvisitadisp"] =
                @"SELECT idEstatusCitas AS statuscita FROM visitas WHERE qr_code=@number AND statusespera=2";

                // Lists every visit with statusespera 1, the value selectvisita sets, with no date
                // or QR filter.
                result["selectvisitacces"] =
                @"SELECT id,qr_code,nombre,comentario,datestart,timeStart,anfitrion FROM visitas WHERE statusespera=1 AND conta<=access";

                result["personaindi"] =
                @"select  P.persona_id as id,concat(P.paterno, ' ',P.materno, ' ',P.nombre) AS anfitrion  from persona as P 
                                        where P.persona_id = @id";
                // datestart comes back as yyyymmdd text and timeStart as HH:MM. The visitas insert
                // fills these columns from @fecha and @hora.
                result["visitas"] =
                @"select nombre,comentario,qr_code,date_format(datestart,'%Y%m%d') as datestart ,time_format(timeStart, '%H:%i') AS timeStart,access,anfitrion,urlimage from visitas where id=@id";
                // The key must match exactly, so 'Activo' and 'activo' differ. A missing key gives
                // null, ToString throws, and the catch answers.
                return result[nombre].ToString();
            }
            catch (System.Exception)
            {
                // A caller asking for a missing name gets this one-row Nombre query with the
                // stripped name instead of an exception.
                return "SELECT 'No existe la consulta de Select: " + Regex.Replace(nombre ?? "", "[^A-Za-z0-9_]", "") + " ' AS Nombre";
            }


        }
    }
}
