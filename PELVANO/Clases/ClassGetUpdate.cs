/*
 * Maps a short operation name to the parameterised MySQL UPDATE (and, for asset moves, INSERT)
 * statement text that callers run against the database. The map is rebuilt on every call, and the
 * SQL is returned as a string rather than executed, so the caller must bind every @-parameter the
 * chosen statement uses. An unknown or null name does not throw to the caller; it gets back a
 * harmless SELECT that reports which name was missing.
 */
using System;
using MySql.Data.MySqlClient;
using Microsoft.Extensions.Configuration;
using QRCoder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration.UserSecrets;
using Newtonsoft.Json;
using BCrypt.Net;
using Microsoft.EntityFrameworkCore;
using ZXing.QrCode;
using ZXing;
using System.Drawing.Imaging;
using MySql.Data;
using System.Security.Cryptography;
using System.Data.Common;
using System.Net.Mail;
using Microsoft.AspNetCore.Http;
using System.IO.Compression;
using Newtonsoft.Json.Linq;
using Microsoft.AspNetCore.Html;

namespace PELVANO.Clases
{
    public class ClassGetUpdate
    {
        public string Update(string nombre)
        {
            try
            {
                // JObject.Add throws on a repeated key, so every name added here must be unique; a
                // duplicate would make every call end in the catch and return the fallback SELECT.
                JObject sqlupdate = new JObject();
                sqlupdate.Add("perfiles", @"UPDATE perfiles SET nombre=@nombre, descripcion=@descripcion,status=@status, f_actualiza=sysdate(),us_actualiza=@user WHERE idPerfiles=@id;");
                // The four persona statements differ only in the optional columns they set:
                // password and image, password only (editusuariospas), image only
                // (editusuariosimg), or neither (editusuarios). The caller picks the name that
                // matches the fields being changed and must bind @passworud, @nameimg and @tipoimg
                // only for the variants that contain them.
                sqlupdate.Add("editusuariospaimg", @"UPDATE persona SET paterno = @apellidos,materno = @apellidosmat,nombre= @nombre,fecha_nacimiento = @fecha_nacimiento,curp = @curp,nss = @nss,fecha_ingreso = @fecha_ingreso,departamento_id = @departamentos, email = @correo, contar_festivos = @festivos
                                        ,contar_descansos = @descansos,sueldo_diario = @sueldodia,sueldo_mensual = @sueldomes, jefe_id = @jefedir,id_politica = @tipocol,estado = @status,id_puesto = @puestos,
                                        password=@passworud,img=@nameimg,mediaType=@tipoimg
                                        WHERE persona_id=@id");

                sqlupdate.Add("editusuariospas", @"UPDATE persona SET paterno = @apellidos,materno = @apellidosmat,nombre= @nombre,fecha_nacimiento = @fecha_nacimiento,curp = @curp,nss = @nss,fecha_ingreso = @fecha_ingreso,departamento_id = @departamentos, email = @correo, contar_festivos = @festivos
                                            ,contar_descansos = @descansos,sueldo_diario = @sueldodia,sueldo_mensual = @sueldomes, jefe_id = @jefedir,id_politica = @tipocol,estado = @status,id_puesto = @puestos,
                                            password=@passworud
                                            WHERE persona_id=@id");

                sqlupdate.Add("editusuariosimg", @"UPDATE persona SET paterno = @apellidos,materno = @apellidosmat,nombre= @nombre,fecha_nacimiento = @fecha_nacimiento,curp = @curp,nss = @nss,fecha_ingreso = @fecha_ingreso,departamento_id = @departamentos, email = @correo, contar_festivos = @festivos
                                        ,contar_descansos = @descansos,sueldo_diario = @sueldodia,sueldo_mensual = @sueldomes, jefe_id = @jefedir,id_politica = @tipocol,estado = @status,id_puesto = @puestos,
                                        img=@nameimg,mediaType=@tipoimg
                                        WHERE persona_id=@id");

                sqlupdate.Add("editusuarios", @"UPDATE persona SET paterno = @apellidos,materno = @apellidosmat,nombre= @nombre,fecha_nacimiento = @fecha_nacimiento,curp = @curp,nss = @nss,fecha_ingreso = @fecha_ingreso,departamento_id = @departamentos, email = @correo, contar_festivos = @festivos
                                        ,contar_descansos = @descansos,sueldo_diario = @sueldodia,sueldo_mensual = @sueldomes, jefe_id = @jefedir,id_politica = @tipocol,estado = @status,id_puesto = @puestos
                                        WHERE persona_id=@id");

                // Updates the profile of an existing user row only; if no usuariosperfiles row
                // exists for @idUsuarios, nothing is changed.
                sqlupdate.Add("usuariosperfiles", @"UPDATE usuariosperfiles SET idPerfiles=@idPerfiles,f_actualiza=sysdate(),us_actualiza=@user WHERE idUsuarios=@idUsuarios");

                // This entry takes no parameters: it inserts fixed literal values and, when the
                // key already exists, sets idPerfiles from the row it tried to insert.
                sqlupdate.Add("DUPLICATE KEY", @"insert into usuariosperfiles(idUsuariosPerfiles,idUsuarios,idPerfiles,created) values (1,1,1,sysdate()) ON DUPLICATE KEY UPDATE idPerfiles=values(idPerfiles);");

                sqlupdate.Add("area", @"UPDATE area SET nombre = @nombre ,cod_dynamics = @codigo,id_director=@director WHERE area_id = @id");

                sqlupdate.Add("sucursales", @"UPDATE sucursales SET nombre = @nombre ,cod_dynamics = @codigo WHERE sucursal_id = @id");

                sqlupdate.Add("puestos", @"UPDATE puestos SET nombre = @nombre ,cod_espirit = @codigo WHERE id_puesto = @id");

                sqlupdate.Add("departamento", @"UPDATE departamento SET area_id = @area, nombre = @nombre,id_departamento_padre=@departamento,id_responsable=@responsable  WHERE departamento_id = @id");

                sqlupdate.Add("ubicacion_activos", @"UPDATE ubicacion_activos SET AdDiv=@AdDiv,AdDivDsc=@AdDivDsc,f_actualiza=sysdate(),us_actualiza=@user WHERE id=@id");

                sqlupdate.Add("motivos", @"UPDATE motivos SET nombre=@nombre, descripcion=@descripcion,status=@status, f_actualiza=sysdate(),us_actualiza=@user WHERE id=@id;");

                sqlupdate.Add("notificaciones", @"UPDATE notificaciones SET nombre=@nombre, descripcion=@descripcion,status=@status, f_actualiza=sysdate(),us_actualiza=@user WHERE id=@id;");

                sqlupdate.Add("autorizadores", @"UPDATE autorizadores SET id_persona=@autorizador, descripcion=@descripcion,status=@status, f_actualiza=sysdate(),us_actualiza=@user WHERE id=@id;");

                sqlupdate.Add("dictaminadores", @"UPDATE dictaminadores SET id_persona=@dictaminador, descripcion=@descripcion,status=@status, f_actualiza=sysdate(),us_actualiza=@user WHERE id=@id;");

                sqlupdate.Add("categorias", @"UPDATE categoria SET nombre=@nombre, f_actualiza=sysdate(),us_actualiza=@user WHERE id=@id;");

                // From here on, most asset entries hold two statements in one string: an update of
                // activos_base followed by an insert into hitorial_activos_status_emp for the same
                // @id. Both run from the one command text, so the history row records the status
                // written by the update.
                sqlupdate.Add("rechazados", @"UPDATE activos_base SET id_clave_interna_asignado=@colaborador,status=1, f_actualiza=sysdate(),us_actualiza=@user WHERE id=@id;insert into hitorial_activos_status_emp (id_empleado_destino,id_empleado,descripcion,status,id_activo,created) values (@user_dest,@user,@comentario,@status,@id,sysdate());");

                sqlupdate.Add("actasignadorechazo", @"update activos_base set status=@autorizador where id=@id; insert into hitorial_activos_status_emp (id_empleado_destino,id_empleado,descripcion,status,id_activo,created) values (@user_dest,@user,@comentario,@autorizador,@id,sysdate())");

                sqlupdate.Add("activosasignados", @"update activos_base set status=@autorizador ,id_clave_interna=@clave_interna,AdDiv=@ubicacion where id=@id; insert into hitorial_activos_status_emp (id_empleado_destino,id_empleado,descripcion,status,id_activo,AdDiv,created) values (@user_dest,@user,@comentario,@autorizador,@id,@ubicacion,sysdate())  ");

                sqlupdate.Add("activotransferencia", @" update activos_base set id_clave_interna_asignado=@colaborador , status=@status,f_actualiza=sysdate() where id =@id; insert into hitorial_activos_status_emp (id_empleado_destino,id_empleado,descripcion,status,id_activo,created) values (@user_dest,@user,@comentario,@status,@id,sysdate())");

                // The activos_base row gets @status, but the history row is always written with
                // status 11; cancelarbaja below follows the same pattern.
                sqlupdate.Add("cancelartransferencia", @" update activos_base set status=@status ,f_actualiza=sysdate() where id =@id; insert into hitorial_activos_status_emp (id_empleado,id_empleado_destino,descripcion,status,id_activo,created) values (@user,@user_dest,@comentario,11,@id,sysdate())");

                sqlupdate.Add("cancelarbaja", @" update activos_base set status=@status ,f_actualiza=sysdate() where id =@id; insert into hitorial_activos_status_emp (id_empleado,id_empleado_destino,descripcion,status,id_activo,created) values (@user,@user_dest,@comentario,11,@id,sysdate())");

                sqlupdate.Add("activobaja", @" update activos_base set  status=@status ,f_actualiza=sysdate() where id =@id; insert into hitorial_activos_status_emp (id_empleado,id_empleado_destino,descripcion,status,id_activo,created) values (@user,@user_dest,@comentario,@status,@id,sysdate())");

                sqlupdate.Add("autorizar", @" update activos_base set  status=@status ,f_actualiza=sysdate() where id =@id;insert into hitorial_activos_status_emp (id_empleado,id_empleado_destino,descripcion,status,id_activo,created) values (@user,@user_dest,@comentario,@status,@id,sysdate()) ");

                // Sets the asset to status 2 and writes two history rows in one insert: first
                // status 1 with the caller's comment, then status 2 with a fixed acceptance text.
                sqlupdate.Add("autoactivo", @"UPDATE activos_base SET id_clave_interna_asignado=@colaborador,status=2, f_actualiza=sysdate(),us_actualiza=@user WHERE id=@id;
                                       insert into hitorial_activos_status_emp (id_empleado,id_empleado_destino,descripcion,status,id_activo,created) values (@user,@user_dest,@comentario,1,@id,sysdate()),(@user,@user_dest,'Aceptacion automatica',2,@id,sysdate());");
                sqlupdate.Add("departamentosxlocacion", @"UPDATE departamentosxlocacion SET id_sucursal=@locacion,id_departamento=@departamento,id_resposable=@responsable,f_actualiza =sysdate() ,us_actualiza=@user where id=@id;");
                // Unlike the other visit updates, this one finds the row by qr_code instead of id
                // and sets statusespera to 3; visitasupapi sets it to 2.
                sqlupdate.Add("visitasup", @"UPDATE visitas SET statusespera=3,conta=@conta where qr_code=@number");
                sqlupdate.Add("visitasupapi", @"UPDATE visitas SET idEstatusCitas=@status, statusespera=2 where id=@id");
                sqlupdate.Add("visitas",@"UPDATE visitas set nombre=@nombre,comentario=@comentario,datestart=@fecha,timeStart=@hora,access=@cantidad,anfitrion=@anfitrion where id=@id");
                // For a name not in the map, the indexer returns null and ToString throws; a null
                // nombre makes the indexer itself throw. Either way, control reaches the catch.
                return sqlupdate[nombre].ToString();
            }
            catch (Exception ex)
            {
                // Fallback query. With nombre "xyz" it yields SELECT 'No existe la consulta de
                // Update: xyz ' AS Nombre, which returns one row with a Nombre column. The name is
                // escaped so that a quote in it cannot end the string literal early, and null is
                // turned into an empty string first.
                return "SELECT 'No existe la consulta de Update: " + MySqlHelper.EscapeString(nombre ?? "") + " ' AS Nombre";
            }
        }
    }
}
