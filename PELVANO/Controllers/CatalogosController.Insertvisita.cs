/*
 * Registers a visit from a JSON request. It reads the resource and the session's user and profile,
 * then checks add permission with Permisos. Only when EsRecursoDelCatalogo accepts the resource
 * for "visitas" does it build a numeric code, render a QR image under the web root, and insert the
 * row. It returns the permission result or the insert result as JSON.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Numerics;
using System.Security.Cryptography;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json.Linq;
using PELVANO.Clases; 
using Microsoft.AspNetCore.Hosting;
using System.IO;
using QRCoder;
using System.Data.SqlClient;

namespace PELVANO.Controllers
{
    public partial class CatalogosController : Controller
    {
        /// <summary>
        /// Adds a visit only when the given resource is the visits' one and the profile's
        /// permissions for it report status "1" and "agregar" is 1; otherwise the permission
        /// lookup result is returned as is.
        /// </summary>
        public IActionResult Insertvisita([FromBody]dynamic datos)
        {
            ClassMetodos metodos = new ClassMetodos();
            ClassGetInsert classInsert = new ClassGetInsert();
            string catalogo = datos.catalogo.ToString(); 
            int recurso = int.Parse(datos.recurso.ToString()); 
            // int.Parse throws when a session value is missing or not numeric.
            int userid = int.Parse(HttpContext.Session.GetString("USERID"));
            int perfilid = int.Parse(HttpContext.Session.GetString("PERFILID"));
            Dictionary<string, object> datospermisos = metodos.Permisos(perfilid, recurso); 
            Dictionary<string, object> result = datospermisos; 
            // The first 4 bytes of a new GUID are read as a signed BigInteger. Its absolute value
            // becomes a decimal string of at most 10 digits, so a negative value like -5 gives
            // "5".
            Byte[] b = Guid.NewGuid().ToByteArray();
            Array.Resize(ref b, 4);
            BigInteger biginteger = new BigInteger(b);
            String id=Math.Abs((decimal)biginteger).ToString();
            var imagenqr = "";
            if (datospermisos["status"].ToString() == "1")
            {
                JArray permisos = JArray.FromObject(result["info"]);
                // Only the first permission row's "agregar" flag is consulted.
                int aceptado = int.Parse(permisos[0]["agregar"].ToString()); 
                if(aceptado == 1 && EsRecursoDelCatalogo("visitas", recurso)){
                    imagenqr =  ClassCodigoQR.SHA1HashStringForUTF8String(id) + GenerateId().ToString() + ".png";
                    var path = Path.Combine( _environment.WebRootPath, "img", "visitasqr", imagenqr); 
                    // The routing fields are dropped, so what goes to Consultatablas is the visit
                    // fields plus user, code and image name.
                    datos.Remove("catalogo");
                    datos.Remove("recurso");
                    datos["user"] = userid;
                    datos["codeqr"] = id;
                    datos["imagenqr"] = imagenqr; 
                    string sInsert = classInsert.Insert("visitas");
                    // The QR file is written before the insert runs, so it exists whatever the
                    // insert returns.
                    ClassCodigoQR.GenerarCodigoQRlogo(id,path);
                    result = metodos.Consultatablas(sInsert,datos);
                    if (result["status"].ToString() == "1")
                    {
                        result["msg"] = "Se Inserto Correctamente";
                    }
                    // The image name is attached even when the insert status is not "1".
                    result["imagenqr"] = imagenqr; 
                }
            }
            return new JsonResult(result);
        }
    }
}
