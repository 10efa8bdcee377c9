/*
 * Maps an entity name to the text of a parameterized DELETE statement. Every statement expects the
 * caller to bind @ident, and nothing here runs SQL.
 */
using System;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
namespace PELVANO.Clases
{
    public class ClassGetDelete
    {
        public string Delete(string nombre)
        {
            try
            {
                var result = new JObject();
                result["perfiles"] =
                @"DELETE FROM perfiles WHERE idPerfiles=@ident";
                // Both statements use the same @ident, so the persona row and its usuariosperfiles
                // rows go together. The command that runs this text must accept several statements
                // in one string.
                result["usuarios"] =
                @"DELETE FROM persona WHERE persona_id =@ident;
                                    DELETE FROM usuariosperfiles WHERE idUsuarios = @ident; ";
                result["area"] =
                @"DELETE FROM area WHERE area_id=@ident;";
                result["sucursales"] =
                @"DELETE FROM sucursales WHERE sucursal_id=@ident;";
                result["puestos"] =
                @"DELETE FROM puestos WHERE id_puesto=@ident;";
                result["departamento"] =
                @"DELETE FROM departamento WHERE departamento_id=@ident;";
                result["ubicacion_activos"] =
                @"DELETE FROM ubicacion_activos WHERE id=@ident;";
                result["permisos"] =
                @"DELETE FROM perfilesrecursos WHERE idperfilesRecursos=@ident;";
                result["motivos"] =
                @"DELETE FROM motivos WHERE id=@ident";
                result["notificaciones"] =
                @"DELETE FROM notificaciones WHERE id=@ident";
                result["autorizadores"] =
                @"DELETE FROM autorizadores WHERE id=@ident";
                result["dictaminadores"] =
                @"DELETE FROM dictaminadores WHERE id=@ident";
                result["categorias"] =
                @"DELETE FROM categoria WHERE id=@ident";
                result["departamentosxlocacion"] =
                "DELETE FROM departamentosxlocacion WHERE id=@ident";
                result["visitas"] =
                "DELETE FROM visitas WHERE id=@ident";
                // The key must match exactly, including case. An unknown name makes the indexer
                // yield null and ToString throws. That throw, or a null name, lands in the catch.
                return result[nombre].ToString();
            }
            catch (System.Exception)
            {
                // Only letters, digits and underscore are kept, so "area';x" becomes "areax" and
                // cannot close the quoted literal. The caller gets one Nombre row instead of a
                // delete.
                return "SELECT 'No existe la consulta de Delete: " + Regex.Replace(nombre ?? "", "[^A-Za-z0-9_]", "") + " ' AS Nombre";
            }
        }
    }
}
