/*
 * Writes access rights and reads goods receptions. The permission actions queue one MySqlCommand
 * per request row on a single ClassConnexionMySQL with CargaComando and run them together through
 * Ejecutar, where 1 means success and MensajeError otherwise explains the failure. The update
 * first queues a delete of the rows the request left out, then an upsert per row.
 * Buscar_Requisiciones queries two sources for one reception and keeps only lines missing from the
 * first. The constructor supplies the web root used for picture and QR paths.
 */
using System;
using System.Data;
using System.Linq;
using System.Net.Mail;
using BCrypt.Net;
using System.Net.Mime;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.IO.Compression;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Security.Cryptography;
using MySql.Data.MySqlClient;
using PELVANO.Clases;
using QRCoder;
using ZXing;
using ZXing.Common;
using System.Drawing.Imaging;
using System.Data.SqlClient;

namespace PELVANO.Controllers
{
    public partial class CatalogosController : Controller
    {
        public IActionResult InsertDatospermisos([FromBody]dynamic data)
        {
            ClassConnexionMySQL datosSQL = new ClassConnexionMySQL("");
            
            // Each element of datos needs tipo, referencia, recurso and the five check fields, all
            // bound as strings.
            JArray res = JArray.FromObject(data["datos"]);
            var result_error = new Dictionary<string, object>();

            try
            {
                MySqlCommand cmd;
                // Every right inserted here starts with status 1.
                string SQLEqu = " insert into perfilesrecursos (tipo_asignacion,id_referencia,idRecursos,consultar,agregar,editar,eliminar,denegar,status) values (@tipo,@referencia,@recursoi,@checkconi,@checkaddi,@checkediti,@checkdeleti,@checkdeny,1) ";

                for (int x = res.Count, i = 0; i < x; i++)
                {
                    cmd = new MySqlCommand(SQLEqu);

                    cmd.Parameters.AddWithValue("@tipo", res[i]["tipo"].ToString());
                    cmd.Parameters.AddWithValue("@referencia", res[i]["referencia"].ToString());
                    cmd.Parameters.AddWithValue("@recursoi", res[i]["recurso"].ToString());
                    cmd.Parameters.AddWithValue("@checkconi", res[i]["checkcon"].ToString());
                    cmd.Parameters.AddWithValue("@checkaddi", res[i]["checkadd"].ToString());
                    cmd.Parameters.AddWithValue("@checkediti", res[i]["checkedit"].ToString());
                    cmd.Parameters.AddWithValue("@checkdeleti", res[i]["checkdelet"].ToString());
                    cmd.Parameters.AddWithValue("@checkdeny", res[i]["checkdeny"].ToString());

                    datosSQL.CargaComando(cmd);
                }
                if (datosSQL.Ejecutar() == 1)
                {
                    result_error["status"] = "1";
                    result_error["info"] = "Se inserto correctamente";
                }
                else
                {
                    result_error["status"] = "0";
                    result_error["info"] = datosSQL.MensajeError;
                }
            }
            catch (InvalidCastException)
            {
                result_error["status"] = "0";
                result_error["info"] = "Error interno";
            }


            return new JsonResult(result_error);
        }

        public IActionResult UpdateDatosPermisos([FromBody]dynamic data)
        {
            ClassConnexionMySQL datosSQL = new ClassConnexionMySQL("");

            JArray res = JArray.FromObject(data["datos"]);
            var result_error = new Dictionary<string, object>();

            try
            {
                MySqlCommand cmd;
                // The id is written explicitly, so a duplicate key updates that row in place;
                // status is not set, so new rows take the column default and existing rows keep
                // theirs.
                string SQLEqu = " insert into perfilesrecursos (idperfilesRecursos,tipo_asignacion,id_referencia,idRecursos,consultar,agregar,editar,eliminar,denegar) values (@id,@tipo,@referencia,@recursoi,@checkconi,@checkaddi,@checkediti,@checkdeleti,@checkdeny) ON DUPLICATE KEY \r\n                                UPDATE tipo_asignacion = @tipo, id_referencia = @referencia, idRecursos = @recursoi, consultar = @checkconi, agregar = @checkaddi, eliminar =@checkdeleti , editar = @checkediti, denegar = @checkdeny; ";

                int x = res.Count;
                string id = ""; int incre = 0;
                // Builds the NOT IN list: for three rows it yields "@idn0,@idn1,@idn2", with the
                // comma left off after the last.
                for (int i = 0; i < x; i++)
                {
                    id = id + "@idn" + i;
                    incre = incre + 1;

                    if(x > 0 && incre < x)
                    {
                        id = id + ",";
                    }

                }
                
                // With no rows left, every right of the profile or user goes, and its tipo and
                // referencia come from the request's own fields, which the view also sends.
                string squery = "DELETE FROM perfilesrecursos WHERE id_referencia=@referencia and tipo_asignacion=@tipo" + (x > 0 ? " and idperfilesRecursos NOT IN(" + id + ")" : "");
                // The delete is scoped by the first row's tipo and referencia, so all rows of one
                // request are expected to share them.
                JToken asignacion = x > 0 ? res[0] : (JObject)data;
                cmd = new MySqlCommand(squery);
                cmd.Parameters.AddWithValue("@referencia", asignacion["referencia"].ToString());
                cmd.Parameters.AddWithValue("@tipo", asignacion["tipo"].ToString());
                for (int i = 0; i < x; i++)
                {
                    // Each listed id gets its own parameter, matching the names built above.
                    cmd.Parameters.AddWithValue("@idn" + i, res[i]["id"].ToString());
                }
                datosSQL.CargaComando(cmd);

                for (int x2 = res.Count, i = 0; i < x2; i++)
                {
                    cmd = new MySqlCommand(SQLEqu);
                    cmd.Parameters.AddWithValue("@id", res[i]["id"].ToString());
                    cmd.Parameters.AddWithValue("@tipo", res[i]["tipo"].ToString());
                    cmd.Parameters.AddWithValue("@referencia", res[i]["referencia"].ToString());
                    cmd.Parameters.AddWithValue("@recursoi", res[i]["recurso"].ToString());
                    cmd.Parameters.AddWithValue("@checkconi", res[i]["checkcon"].ToString());
                    cmd.Parameters.AddWithValue("@checkaddi", res[i]["checkadd"].ToString());
                    cmd.Parameters.AddWithValue("@checkediti", res[i]["checkedit"].ToString());
                    cmd.Parameters.AddWithValue("@checkdeleti", res[i]["checkdelet"].ToString());
                    cmd.Parameters.AddWithValue("@checkdeny", res[i]["checkdeny"].ToString());
                    datosSQL.CargaComando(cmd);
                }


                if (datosSQL.Ejecutar() == 1)
                {
                    result_error["status"] = "1";
                    result_error["info"] = "Se inserto correctamente";
                }
                else
                {
                    result_error["status"] = "0";
                    result_error["info"] = datosSQL.MensajeError;
                }
            }
            catch (InvalidCastException)
            {
                result_error["status"] = "0";
                result_error["info"] = "Error interno";
            }


            return new JsonResult(result_error);
        }

        public IActionResult Buscar_Requisiciones([FromBody]dynamic datos)
        {
            var cls = new ClassMetodos();
            var cls_S = new ClassGetSelect();
            
            // Reception number and date go into one JObject that both queries receive.
            string nrecepcion = datos["nrecepcion"].ToString();
            string fecha = datos["fecha_recepcion"].ToString();

            JObject ojson = new JObject
            {
                new JProperty("Numero_Recepcion", nrecepcion),
                new JProperty("Fecha_Recepcion", fecha)
            };

            string SQLConsulta = cls_S.Select("slectractivosequisiciones");
            var result = cls.Consultajs(SQLConsulta, ojson);
            JArray resultact = JArray.FromObject(result["info"]);
            string SQLConsultaReq = cls_S.Select("slectrequisiciones");
            var result2 = cls.Consultajsmssql(SQLConsultaReq, ojson);
            JArray resultreq = JArray.FromObject(result2["info"]);
            
            // Each activo line removes the requisition lines with the same
            // Linea_Articuloen_Recepcion, compared as strings: activos on lines "1" and "3" leave
            // only line "2" of requisitions 1, 2 and 3.
            for (int i=0; i < resultact.Count; i++)
            {
                string NumeroLineaActivo = resultact[i]["Linea_Articuloen_Recepcion"].ToString();
                resultreq = JArray.FromObject(resultreq.Where(x => x.Value<string>("Linea_Articuloen_Recepcion") != NumeroLineaActivo).ToList());
            }
            return new JsonResult(resultreq);
        }


        /// <summary>
        /// The injected hosting environment is kept in _environment, from which Edituser and
        /// Insertuser take WebRootPath.
        /// </summary>
        public CatalogosController(IHostingEnvironment environment)
        {
            this._environment = environment;
        }

        /// <summary>
        /// Reads the first eight bytes of a new GUID as a 64-bit integer, so the value may be
        /// negative.
        /// </summary>
        private static long GenerateId()
        {
            byte[] buffer = Guid.NewGuid().ToByteArray();
            return BitConverter.ToInt64(buffer, 0);
        }




    }
}
