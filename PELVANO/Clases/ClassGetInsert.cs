/*
 * Returns the text of a parameterized MySQL INSERT for an entity name, using the same lookup as
 * the delete map. A JObject is rebuilt on each call, the key must match exactly, and the catch
 * returns a one-row SELECT. Many statements end with SELECT LAST_INSERT_ID() AS ID, so the same
 * command also returns the new key; the others return no key. The caller binds every @parameter,
 * and this class only picks the text.
 */
using System;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
namespace PELVANO.Clases
{
    public class ClassGetInsert
    {
        public string Insert(string nombre)
        {
            try
            {
                var result = new JObject();
                result["perfiles"] =
                @"INSERT INTO perfiles (nombre,descripcion,status,us_alta) VALUES (@nombre,@descripcion,@status,@user)";
                // Values map to columns by position: @apellidos to paterno, @apellidosmat to
                // materno, @usuario to clave_interna and @departamentos to departamento_id.
                // jornada_id is written as NULL. The usuarios select aliases its columns back to
                // these parameter names.
                result["usuarios"] =
                @"INSERT INTO persona (paterno,materno,nombre,fecha_nacimiento,curp,nss,foto,fecha_ingreso,clave_interna ,password,jornada_id,departamento_id,email,contar_festivos,contar_descansos,maximo_dias_consecutivos,dias_base,incremento_anual,sueldo_diario ,sueldo_mensual,saldo_inicial,jefe_id,id_politica,estado,id_puesto,img,mediaType) VALUES 
                                (@apellidos,@apellidosmat,@nombre,@fecha_nacimiento,@curp,@nss,foto,@fecha_ingreso,@usuario ,@passworud,NULL,@departamentos,@correo,@festivos,@descansos,@maximo_dias_consecutivos,@dias_base,@incremento_anual,@sueldodia ,@sueldomes,@saldo_inicial,@jefedir,@tipocol,@status,@puestos,@nameimg,@tipoimg); SELECT LAST_INSERT_ID() AS ID";
                // idUsuarios holds a persona_id, since the usuarios select joins on it and the
                // usuarios delete removes by it. The ID returned by the usuarios insert is the
                // value that fits here.
                result["usuariosperfiles"] =
                @"INSERT INTO usuariosperfiles (idUsuarios,idPerfiles,us_alta)VALUES
                                            (@idUsuarios,@idPerfiles,@user); SELECT LAST_INSERT_ID() AS ID";
                result["area"] =
                @"INSERT INTO area (nombre, cod_dynamics,id_director) VALUES(@nombre,@codigo,@director); SELECT LAST_INSERT_ID() AS ID";
                result["sucursales"] =
                @"INSERT INTO sucursales (nombre, cod_dynamics) VALUES(@nombre,@codigo); SELECT LAST_INSERT_ID() AS ID";
                result["puestos"] =
                @"INSERT INTO puestos (nombre, cod_espirit) VALUES(@nombre,@codigo); SELECT LAST_INSERT_ID() AS ID";
                result["departamento"] =
                @"INSERT INTO departamento (area_id,nombre,id_departamento_padre,id_responsable) VALUES(@area,@nombre,@departamento,@responsable); SELECT LAST_INSERT_ID() AS ID";
                // status is fixed at 1, both timestamps come from sysdate(), and @user fills both
                // the creator and the updater column.
                result["ubicacion_activos"] =
                @"INSERT INTO ubicacion_activos(AdDiv,AdDivDsc,status,f_alta,f_actualiza,us_alta,us_actualiza)values
                                            (@AdDiv,@AdDivDsc,1,sysdate(),sysdate(),@user,@user); SELECT LAST_INSERT_ID() AS ID";
                result["motivos"] =
                @"INSERT INTO motivos (nombre,descripcion,status,us_alta) VALUES (@nombre,@descripcion,@status,@user)";
                result["notificaciones"] =
                @"INSERT INTO notificaciones (nombre,descripcion,status,us_alta) VALUES (@nombre,@descripcion,@status,@user)";
                result["autorizadores"] =
                @"INSERT INTO autorizadores (id_persona,descripcion,status,us_alta) VALUES (@autorizador,@descripcion,@status,@user); SELECT LAST_INSERT_ID() AS ID";
                result["dictaminadores"] =
                @"INSERT INTO dictaminadores (id_persona,descripcion,status,us_alta) VALUES (@dictaminador,@descripcion,@status,@user); SELECT LAST_INSERT_ID() AS ID";
                result["categorias"] =
                @"INSERT INTO categoria (nombre,us_alta) VALUES (@nombre,@user); SELECT LAST_INSERT_ID() AS ID";
                // Stores only file metadata, with the name column taken from @unqid. created_at
                // comes from the server clock.
                result["insertdocument"] =
                @"insert into detalle_ducumentos (id_asing ,name ,status_inv ,size_in_bytes ,created_at,extension ,MIME_Type) VALUES (@id,@unqid,@status,@size,sysdate(),@extension,@type); SELECT LAST_INSERT_ID() AS ID";
                // Two statements, in this order. First comes the activos_base row with status 1,
                // then a history row whose id_activo is LAST_INSERT_ID(). Any other auto-increment
                // insert placed between them would change that id. @clave_interna fills both
                // id_clave_interna_alta and id_clave_interna.
                result["activos"] =
                @"insert into activos_base (activo, descripcion, id_clave_interna_alta,id_clave_interna, id_categoria, fecha_compra, costo_activo, status,Numero_Recepcion,Linea_Articuloen_Recepcion,Fecha_Recepcion,ID_Articulo,id_clave_interna_asignado, f_alta, us_alta) values
                                    (@activo, @descripcion, @clave_interna,@clave_interna, @categoria, @fecha_compra, @costo, 1,@numrecepcion,@nlinea,@fecha_recep,@id_articulo,@colaborador, sysdate(), @user); insert into hitorial_activos_status_emp (id_empleado,id_empleado_destino,descripcion,status,id_activo,created) values (@user,@user_dest,@comentario,@status,LAST_INSERT_ID(),sysdate());";
                // Same as activos with three differences: status is 2, AdDiv comes from
                // @ubicacion, and the history insert has two rows. One row carries the caller's
                // @status and the other a fixed 'Aceptacion automatica' with status 2. Both rows
                // read id_activo from LAST_INSERT_ID().
                result["autoactivo"] =
                @"insert into activos_base (activo, descripcion, id_clave_interna_alta,id_clave_interna, id_categoria, fecha_compra, costo_activo, status,Numero_Recepcion,Linea_Articuloen_Recepcion,Fecha_Recepcion,ID_Articulo,id_clave_interna_asignado,AdDiv, f_alta, us_alta) values
                                    (@activo, @descripcion, @clave_interna,@clave_interna, @categoria, @fecha_compra, @costo, 2,@numrecepcion,@nlinea,@fecha_recep,@id_articulo,@colaborador,@ubicacion ,sysdate(), @user); 
                                    insert into hitorial_activos_status_emp (id_empleado,id_empleado_destino,descripcion,status,id_activo,created) values (@user,@user_dest,@comentario,@status,LAST_INSERT_ID(),sysdate()),(@user,@user_dest,'Aceptacion automatica',2,LAST_INSERT_ID(),sysdate());";
                // Status 1 and both timestamps are fixed here. @locacion lands in id_sucursal, and
                // no ID is returned.
                result["departamentosxlocacion"] =
                @"insert into departamentosxlocacion (id_sucursal,id_departamento,id_resposable,status ,f_alta,f_actualiza ,us_alta ,us_actualiza) VALUES 
                                                (@locacion, @departamento, @responsable, 1, sysdate(), sysdate(), @user, @user)";
                result["userqr"] =
                @"insert into usuarios_codqr(id_usuario,codqr,imagenqr,urlqr)values (@id_usuario,@codqr,@imagenqr,@urlqr)";
                result["visitas"] =
                @"insert into visitas(nombre,comentario,datestart,timeStart,access,qr_code,anfitrion,urlimage,id_user) values (@nombre, @comentario, @fecha, @hora, @cantidad, @codeqr,@anfitrion, @imagenqr, @user)";

                // The key must match exactly. A missing key gives null, ToString throws, and the
                // catch supplies the fallback.
                return result[nombre].ToString();
            }
            catch (System.Exception)
            {
                // The name is stripped to letters, digits and underscore, so "x-y" comes back as
                // the row 'No existe la consulta de Insert: xy '.
                return "SELECT 'No existe la consulta de Insert: " + Regex.Replace(nombre ?? "", "[^A-Za-z0-9_]", "") + " ' AS Nombre";
            }

        }



    }
}
