/*
 * Updates a catalog record and, for the asset-workflow catalogs, runs extra lookups first. These
 * lookups find the people involved, set user_dest on the request and queue notification mails. The
 * update statement comes from ClassGetUpdate.Update(catalogo). The lookups are
 * ClassGetSelect.Select queries run through Consultajs with a one-property JObject. The final
 * write goes through Consultatablas. The write happens only when Permisos returns status "1", the
 * first row has editar = 1 and EsRecursoDelCatalogo accepts the pair; otherwise the Permisos
 * result is the response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.Rendering;
using PELVANO.Clases;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using Microsoft.AspNetCore.Http.Extensions; 
using Newtonsoft.Json.Linq;

namespace PELVANO.Controllers
{
    public partial class CatalogosController : Controller
    {
        public IActionResult Edit([FromBody]dynamic datos)
        {
            
            ClassMetodos CMT = new ClassMetodos();
            ClassGetUpdate CU = new ClassGetUpdate();      
            ClassGetSelect CS = new ClassGetSelect();

            string catalogo = datos["catalogo"].ToString();
            // int.Parse throws on a missing or non-numeric recurso or session value, so the
            // request ends before any lookup or write.
            int recurso_id = int.Parse(datos["recurso"].ToString());
            
            int userid = int.Parse(HttpContext.Session.GetString("USERID"));
            int perfilid = int.Parse(HttpContext.Session.GetString("PERFILID")); 
            int persona_id = int.Parse( HttpContext.Session.GetString("clave_interna"));

            Dictionary<string, Object> permisos = CMT.Permisos(perfilid,recurso_id);
            // ret starts as the same dictionary as permisos, so it is returned as-is whenever the
            // update path is not taken.
            Dictionary<string, Object> ret = permisos;
            // campos is the same object as datos, not a copy. Every key removed or added below,
            // including user_dest, status and comentario, is therefore what Consultatablas
            // receives at the end.
            JObject campos = datos;

            // Built from the catalog name as received and before the permission check. Only the
            // rechazados branch replaces it.
            string sUpdate= CU.Update(catalogo);
                        
            if(permisos["status"].ToString()== "1"  ){             
            JArray Editar = JArray.FromObject(ret["info"]);
            // Only the first permission row is read. An empty info array makes this index throw.
            int editar = int.Parse(Editar[0]["editar"].ToString());


                if(editar == 1 && EsRecursoDelCatalogo(catalogo, recurso_id)){
                  // Stripping catalogo and recurso, then overwriting user and clave_interna from
                  // the session, keeps client-sent values for these keys out of the update.
                  datos.Remove("catalogo");
                  datos.Remove("recurso");
                  datos["user"] = userid;
                  datos["clave_interna"] = persona_id;

                  // Transfer. The session user is the sender and datos["colaborador"] is the
                  // receiver. Both are looked up with colaboradorintern, and the receiver gets the
                  // mail and becomes user_dest.
                  if(catalogo=="activotransferencia"){
                      JObject obj = new JObject(new JProperty("persona_id", persona_id));
                      string selectc = CS.Select("colaboradorintern");
                      Dictionary<string, Object> retorno = CMT.Consultajs(selectc, obj);
                      // Every lookup in these branches reads only row 0. A query returning no rows
                      // makes the index throw, so neither the update nor any later mail happens.
                      JArray info = JArray.FromObject(retorno["info"]);
                      string nomcolaborador = info[0]["Colaborador"].ToString();
                      string mailcolaboradord = info[0]["email"].ToString();
                      string clavecolaboradord = info[0]["clave_interna"].ToString();
                      var userdest = datos["colaborador"].ToString();

                    JObject objc = new JObject(new JProperty("persona_id", userdest));
                    Dictionary<string, Object> retornoc = CMT.Consultajs(selectc, objc);
                    JArray infoc = JArray.FromObject(retornoc["info"]);
                    string nomcolaborador2 = infoc[0]["Colaborador"].ToString();
                    string mailcolaborador = infoc[0]["email"].ToString();
                    string clavecolaborador = infoc[0]["clave_interna"].ToString();

                    // user_dest is the receiver's colaborador_id, not the colaborador value sent
                    // by the client.
                    datos["user_dest"] = infoc[0]["colaborador_id"].ToString();
                    var dato_id = datos["id"].ToString();
                    var comentario = datos["comentario"].ToString();
                    JObject iddata = new JObject(new JProperty("id",dato_id));

                    // activobasebus is queried with the request's id and supplies the asset's
                    // descripcion and activo number for the mail text.
                    string selectDatosactivo =  CS.Select("activobasebus");
                    Dictionary<string, Object> retornoactivo = CMT.Consultajs(selectDatosactivo, iddata);
                    JArray infoactivo = JArray.FromObject(retornoactivo["info"]);
                    string descripcionactivo = infoactivo[0]["descripcion"].ToString();
                    string activoactivo = infoactivo[0]["activo"].ToString();
                    

                    // Only the client's comment is HTML-encoded; the names and asset fields go
                    // into the body as read from the database.
                    string mensajebody = "Estimado "+clavecolaborador+" "+nomcolaborador2+".<br/>El colaborador "+clavecolaboradord+" "+nomcolaborador+" ha iniciado un proceso de transferencia del activo <br/>"+descripcionactivo+" <br/> con numero de activo :"+activoactivo+"<br/> Para aceptar o rechazar la transferencia por favor ingresa al PELVANO mediante el siguente link:<br/> http://pelvano.empresa.example/ <br/> "+WebUtility.HtmlEncode(comentario);
                    string tituloSubject = "Activos: Transferencia";
                    JArray copymails = new JArray("supervision@empresa.example");
                    // Task.Run is not awaited. The update and the response go ahead without
                    // waiting for the mail, and an exception inside Enviacorreos never reaches
                    // this method.
                    Task.Run(() => { return CMT.Enviacorreos(mailcolaborador, mensajebody, tituloSubject, copymails); });

                  } else if(catalogo=="activobaja"){

                    // clave_interna here is the session value written above, so the baja requester
                    // is always the logged-in user.
                    string clave_interna = datos["clave_interna"].ToString();
                    JObject obj = new JObject(new JProperty("persona_id", clave_interna));
                    // colaboradorinternjefe supplies the mail recipient and user_dest.
                    // colaboradorintern, queried with the same persona_id, supplies the
                    // requester's name and clave shown in the body.
                    string selectc = CS.Select("colaboradorinternjefe");
                    Dictionary<string, Object> retorno = CMT.Consultajs(selectc, obj);
                    JArray info = JArray.FromObject(retorno["info"]);
                    string nomcolaborador = info[0]["Colaborador"].ToString();
                    string mailcolaborador = info[0]["email"].ToString();
                    string clavecolaborador = info[0]["clave_interna"].ToString();

                    datos["user_dest"] = info[0]["colaborador_id"].ToString();
                    
                    JObject objb = new JObject(new JProperty("persona_id", clave_interna));
                    string selectcb = CS.Select("colaboradorintern");
                    Dictionary<string, Object> retornob = CMT.Consultajs(selectcb, objb);
                    JArray infob = JArray.FromObject(retornob["info"]);
                    string nomcolaboradorb = infob[0]["Colaborador"].ToString();
                    string correocolaboradorb = infob[0]["email"].ToString();
                    string clavecolaboradorb = infob[0]["clave_interna"].ToString();

                    var dato_id = datos["id"].ToString();
                    var comentario = datos["comentario"].ToString();
                    JObject iddata = new JObject(new JProperty("id",dato_id));
                    string selectDatosactivo =  CS.Select("activobasebus");
                    Dictionary<string, Object> retornoactivo = CMT.Consultajs(selectDatosactivo, iddata);
                    JArray infoactivo = JArray.FromObject(retornoactivo["info"]);
                    string descripcionactivo = infoactivo[0]["descripcion"].ToString();
                    string activoactivo = infoactivo[0]["activo"].ToString();

                    string mensajebody = "Estimado "+clavecolaborador+" "+nomcolaborador+" el colaborador "+clavecolaboradorb+" "+nomcolaboradorb+", solicita la baja del activo<br/>"+descripcionactivo+" <br/> con numero de activo :"+activoactivo+"<br/> para autorizar o rechazar la baja por favor ingresa al PELVANO mediante el siguente link:<br/> http://pelvano.empresa.example/ <br/>"+WebUtility.HtmlEncode(comentario);
                    string tituloSubject = "Activos: Baja Pendiente";
                    JArray copymails = new JArray("supervision@empresa.example");
                    Task.Run(() => { return CMT.Enviacorreos(mailcolaborador, mensajebody, tituloSubject, copymails); });

                  } else if(catalogo == "actasignadorechazo"){
                    // Rejection of an assignment. The asset row gives id_clave_interna, the person
                    // who is mailed and becomes user_dest, and id_clave_interna_asignado, who is
                    // named as the one rejecting.
                    var iddato = datos["id"].ToString();
                    var comentariob = datos["comentario"].ToString();

                    JObject iddata = new JObject(new JProperty("id",iddato));
                    string selectDatosactivo =  CS.Select("activobasebus");
                    Dictionary<string, Object> retornoactivo = CMT.Consultajs(selectDatosactivo, iddata);
                    JArray infoactivo = JArray.FromObject(retornoactivo["info"]);
                    string nomclaveactivo = infoactivo[0]["id_clave_interna"].ToString();
                    string descripcionactivo = infoactivo[0]["descripcion"].ToString();
                    string activoactivo = infoactivo[0]["activo"].ToString();

                    JObject nomcolabid = new JObject(new JProperty("persona_id", nomclaveactivo));
                    string selectcid = CS.Select("colaboradorintern");
                    Dictionary<string, Object> retornocid = CMT.Consultajs(selectcid, nomcolabid);
                    JArray infocid = JArray.FromObject(retornocid["info"]);
                    string nomcolaboradorid = infocid[0]["Colaborador"].ToString();
                    string correocolaboradorid = infocid[0]["email"].ToString();

                    datos["user_dest"] = infocid[0]["colaborador_id"].ToString();

                    string nomcolabasig = infoactivo[0]["id_clave_interna_asignado"].ToString();
                    JObject nomcolab = new JObject(new JProperty("persona_id", nomcolabasig));
                    string selectc = CS.Select("colaboradorintern");
                    Dictionary<string, Object> retornoc = CMT.Consultajs(selectc, nomcolab);
                    JArray infoc = JArray.FromObject(retornoc["info"]);
                    string nomcolaborador = infoc[0]["Colaborador"].ToString();
                    string correocolaborador = infoc[0]["email"].ToString();
                    string clavecolaborador = infoc[0]["clave_interna"].ToString();

                    

                    // Unlike the transfer and baja mails, this body includes no comment from the
                    // request.
                    string mensajebody = "Estimado "+nomclaveactivo+" "+nomcolaboradorid+" el activo #"+activoactivo+"<br/> "+ descripcionactivo +" fue rechazado por "+ clavecolaborador +" "+nomcolaborador+" <br/> Para dar seguimiento al proceso por favor ingresa al PELVANO mediante el siguente link:<br/> http://pelvano.empresa.example/";
                    string tituloSubject = "Activos: Activo Rechazado";

                    JArray copymails = new JArray("supervision@empresa.example");
                    Task.Run(() => { return CMT.Enviacorreos(correocolaboradorid, mensajebody, tituloSubject, copymails); });

                  } else if(catalogo == "activosasignados") {
                    // Acceptance. It uses the same two lookups as the rejection branch, then sends
                    // two mails. The first goes to the id_clave_interna holder with an empty copy
                    // list. The second goes to a fixed mailbox, citing the reception number so the
                    // asset gets registered.
                    var iddato = datos["id"].ToString();
                    var comentariob = datos["comentario"].ToString();

                    JObject iddata = new JObject(new JProperty("id",iddato));
                    string selectDatosactivo =  CS.Select("activobasebus");
                    Dictionary<string, Object> retornoactivo = CMT.Consultajs(selectDatosactivo, iddata);
                    JArray infoactivo = JArray.FromObject(retornoactivo["info"]);
                    string nomclaveactivo = infoactivo[0]["id_clave_interna"].ToString();
                    string descripcionactivo = infoactivo[0]["descripcion"].ToString();
                    string activoactivo = infoactivo[0]["activo"].ToString();

                    JObject nomcolabid = new JObject(new JProperty("persona_id", nomclaveactivo));
                    string selectcid = CS.Select("colaboradorintern");
                    Dictionary<string, Object> retornocid = CMT.Consultajs(selectcid, nomcolabid);
                    JArray infocid = JArray.FromObject(retornocid["info"]);
                    string nomcolaboradorid = infocid[0]["Colaborador"].ToString();
                    string correocolaboradorid = infocid[0]["email"].ToString();

                    datos["user_dest"] = infocid[0]["colaborador_id"].ToString();
                    
                    string nomcolabasig = infoactivo[0]["id_clave_interna_asignado"].ToString();
                    JObject nomcolab = new JObject(new JProperty("persona_id", nomcolabasig));
                    string selectc = CS.Select("colaboradorintern");
                    Dictionary<string, Object> retornoc = CMT.Consultajs(selectc, nomcolab);
                    JArray infoc = JArray.FromObject(retornoc["info"]);
                    string nomcolaborador = infoc[0]["Colaborador"].ToString();
                    string correocolaborador = infoc[0]["email"].ToString();
                    string clavecolaborador = infoc[0]["clave_interna"].ToString();
                    // Numero_Recepcion is read from the same activobasebus row and is used only in
                    // the second mail.
                    string numrecepcion = infoactivo[0]["Numero_Recepcion"].ToString();


                    

                    string mensajebody = "Estimado "+nomclaveactivo+" "+nomcolaboradorid+", el activo #"+activoactivo+"<br/> "+ descripcionactivo +" fue aceptado por "+ clavecolaborador +" "+nomcolaborador+" <br/>";
                    string tituloSubject = "Activos: Activo Aceptado";

                    JArray copymails = new JArray();
                    Task.Run(() => { return CMT.Enviacorreos(correocolaboradorid, mensajebody, tituloSubject, copymails); });

                    string mensajebody2 = "A quien corresponda:<br/> El activo #"+activoactivo+" "+ descripcionactivo +", incluido en la recepción #"+numrecepcion+" fue asignado a número de "+ clavecolaborador +" "+nomcolaborador+", favor de darlo de alta en el módulo de activo fijo de nuestro ERP. <br/>";
                    string tituloSubject2 = "Activos: Activo Asignado";

                    JArray copymails2 = new JArray("supervision@empresa.example");
                    Task.Run(() => { return CMT.Enviacorreos("contabilidad@empresa.example", mensajebody2, tituloSubject2, copymails2); });

                  }  else if(catalogo == "rechazados") {
                    var iddato = datos["id"].ToString();
                    var comentariob = datos["comentario"].ToString();
                    // persona_idbase is the collaborator chosen in the request. Its
                    // colaboradorintern lookup gives user_dest, and status is forced to "1"
                    // whatever the client sent.
                    var persona_idbase = datos["colaborador"].ToString();

                    JObject iddata = new JObject(new JProperty("id",iddato));
                    string selectDatosactivo =  CS.Select("activobasebus");
                    Dictionary<string, Object> retornoactivo = CMT.Consultajs(selectDatosactivo, iddata);
                    JArray infoactivo = JArray.FromObject(retornoactivo["info"]);

                    string nomclaveactivo = infoactivo[0]["id_clave_interna"].ToString();
                    string nomclaveactivo2 = infoactivo[0]["id_clave_interna_asignado"].ToString();

                    string descripcionactivo = infoactivo[0]["descripcion"].ToString();
                    string activoactivo = infoactivo[0]["activo"].ToString();
                    string numrecepcion = infoactivo[0]["Numero_Recepcion"].ToString();

                    JObject nomcolabid = new JObject(new JProperty("persona_id", persona_idbase));
                    string selectcid = CS.Select("colaboradorintern");
                    Dictionary<string, Object> retornocid = CMT.Consultajs(selectcid, nomcolabid);
                    JArray infocid = JArray.FromObject(retornocid["info"]);
                    string nomcolaboradorid = infocid[0]["Colaborador"].ToString();
                    string correocolaboradorid = infocid[0]["email"].ToString();

                    datos["user_dest"] = infocid[0]["colaborador_id"].ToString();
                    datos["comentario"] = comentariob;
                    datos["status"] = "1";

                    // Compared as strings. Session clave_interna 57 and colaborador "57" match,
                    // which switches the update to the autoactivo statement and mails only the
                    // fixed mailbox. A colaborador of "057" would not match and would take the
                    // else path.
                    if(persona_id.ToString() == persona_idbase ){ 
                      catalogo="autoactivo";
                      sUpdate = CU.Update(catalogo);

                      // The clave shown is the asset's id_clave_interna_asignado, while the name
                      // comes from the colaborador lookup.
                      string mensajebody2 = "A quien corresponda:<br/> El activo #"+activoactivo+" "+ descripcionactivo +", incluido en la recepción #"+numrecepcion+" fue asignado a número de "+ nomclaveactivo2 +" "+nomcolaboradorid+", favor de darlo de alta en el módulo de activo fijo de nuestro ERP. <br/>";
                      string tituloSubject2 = "Activos: Activo Asignado";

                      JArray copymails2 = new JArray("supervision@empresa.example");
                      Task.Run(() => { return CMT.Enviacorreos("contabilidad@empresa.example", mensajebody2, tituloSubject2, copymails2); });

                    } else {
                        // When someone else is chosen, that collaborator is told the asset is now
                        // under their custody.
                        string mensajebody = "Estimado "+nomclaveactivo2+" "+nomcolaboradorid+":<br/>El activo # "+activoactivo+" "+ descripcionactivo +" fue dado de alta en el PELVANO y se ha asignado bajo tu resguardo. <br/> Para dar seguimiento a la asiganación por favor ingresa al PELVANO mediante el siguente link:<br/>http://pelvano.empresa.example/";
                        string tituloSubject = "Activos: Nuevo Activo";

                        JArray copymails = new JArray("supervision@empresa.example");
                        Task.Run(() => { return CMT.Enviacorreos(correocolaboradorid, mensajebody, tituloSubject, copymails); });
                    }

                  }  else if(catalogo == "autorizar") {
                    // status carries the decision. "10" means the baja was authorized, and any
                    // other value, for example "3", is handled as a rejection.
                    var autorizar = datos["status"].ToString();
                    var iddato = datos["id"].ToString();
                    var comentariob = datos["comentario"].ToString();

                    JObject iddata = new JObject(new JProperty("id",iddato));
                    string selectDatosactivo =  CS.Select("activobasebus");
                    Dictionary<string, Object> retornoactivo = CMT.Consultajs(selectDatosactivo, iddata);
                    JArray infoactivo = JArray.FromObject(retornoactivo["info"]);
                    string descripcionactivo = infoactivo[0]["descripcion"].ToString();
                    string activoactivo = infoactivo[0]["activo"].ToString();

                    // The requester is the asset's id_clave_interna holder. The approver is then
                    // found through colaboradorinternjefe, using the requester's clave_interna
                    // from this lookup.
                    string persona_idactivo = infoactivo[0]["id_clave_interna"].ToString();
                    JObject persona = new JObject(new JProperty("persona_id",persona_idactivo));
                    string selectc = CS.Select("colaboradorintern");
                    Dictionary<string, Object> retorno = CMT.Consultajs(selectc, persona);
                    JArray info = JArray.FromObject(retorno["info"]);
                    string nomcolaborador = info[0]["Colaborador"].ToString();
                    string mailcolaborador = info[0]["email"].ToString();
                    string clavecolaborador = info[0]["clave_interna"].ToString();
                    string userorigen = info[0]["colaborador_id"].ToString();

                    JObject personab = new JObject(new JProperty("persona_id",clavecolaborador));
                    string selectb = CS.Select("colaboradorinternjefe");
                    Dictionary<string, Object> retornob = CMT.Consultajs(selectb, personab);
                    JArray infob = JArray.FromObject(retornob["info"]);
                    string nomcolaboradorb = infob[0]["Colaborador"].ToString();
                    string mailcolaboradorb = infob[0]["email"].ToString();
                    string clavecolaboradorb = infob[0]["clave_interna"].ToString();
                    string userorigenb = infob[0]["colaborador_id"].ToString();

                    // user_dest is the requester, so the record goes back to them whichever
                    // decision was made.
                    datos["user_dest"] = userorigen;

                    string mensajebody = "";
                    
                    // Only on "10" does a second mail go to a fixed mailbox asking for the baja to
                    // be processed.
                    if(autorizar == "10"){
                    
                    mensajebody = "Estimado "+clavecolaborador+" "+nomcolaborador+" la baja del activo #"+activoactivo+" "+ descripcionactivo +" que solicitaste ya fue autorizada por "+clavecolaboradorb+" "+nomcolaboradorb+" <br/>";
                    
                    string mensajebody2 = "A quien corresponda:  <br/> "+clavecolaboradorb+" "+nomcolaboradorb+" autorizó la baja del activo "+activoactivo+" "+ descripcionactivo +", solicitada por "+clavecolaborador+" "+nomcolaborador+".<br/> Favor de iniciar el proceso de baja en nuestro ERP. <br/>";

                    string tituloSubject2 = "Activos: Baja de activo";

                    JArray copymails2 = new JArray("supervision@empresa.example");
                    Task.Run(() => { return CMT.Enviacorreos("contabilidad@empresa.example", mensajebody2, tituloSubject2, copymails2); });


                    } else {
                    mensajebody = "Estimado "+clavecolaborador+" "+nomcolaborador+" la baja del activo #"+activoactivo+" "+ descripcionactivo +" que solicitaste fue rechazada por "+clavecolaboradorb+" "+nomcolaboradorb+" <br/>";

                    }

                    // The requester is mailed in both cases, with the same subject and no copies.
                    string tituloSubject = "Activos: Baja de activo";

                    JArray copymails = new JArray();
                    Task.Run(() => { return CMT.Enviacorreos(mailcolaborador, mensajebody, tituloSubject, copymails); });
                    

                  } else if(catalogo=="cancelartransferencia"){
                      // Cancelling a transfer sends no mail. It only sets user_dest to the
                      // colaborador_id of the asset's id_clave_interna_asignado holder.
                      var dato_id = datos["id"].ToString();
                      var comentario = datos["comentario"].ToString();
                      var colaborador_dest = datos["colaborador"].ToString();

                      JObject iddata = new JObject(new JProperty("id",dato_id));
                      string selectDatosactivo =  CS.Select("activobasebus");
                      Dictionary<string, Object> retornoactivo = CMT.Consultajs(selectDatosactivo, iddata);
                      JArray infoactivo = JArray.FromObject(retornoactivo["info"]);
                      string nomcolaborador = infoactivo[0]["id_clave_interna"].ToString();
                      string nomcolaborador2 = infoactivo[0]["id_clave_interna_asignado"].ToString();



                      JObject persona_asignadoid = new JObject(new JProperty("persona_id", nomcolaborador2));
                      string selectcasignadoid = CS.Select("colaboradorintern");
                      Dictionary<string, Object> retornocasignadoid = CMT.Consultajs(selectcasignadoid, persona_asignadoid);
                      JArray infocasignadoid = JArray.FromObject(retornocasignadoid["info"]);
                      string nomcolaborador_asignadoid = infocasignadoid[0]["Colaborador"].ToString();
                      string correocolaborador_asignadoid = infocasignadoid[0]["email"].ToString();
                      string clavecolaborador_asignadoid = infocasignadoid[0]["clave_interna"].ToString();

                      datos["user_dest"] = infocasignadoid[0]["colaborador_id"].ToString();


                  }  else if(catalogo == "cancelarbaja") {
                    // Cancelling a baja also sends no mail. user_dest becomes the colaborador_id
                    // of the asset's id_clave_interna holder.
                    var dato_id = datos["id"].ToString();
                    var comentario = datos["comentario"].ToString();
                    var colaborador_dest = datos["colaborador"].ToString();
                    
                    JObject iddata = new JObject(new JProperty("id",dato_id));
                    string selectDatosactivo =  CS.Select("activobasebus");
                    Dictionary<string, Object> retornoactivo = CMT.Consultajs(selectDatosactivo, iddata);
                    JArray infoactivo = JArray.FromObject(retornoactivo["info"]);
                    string nomcolaborador = infoactivo[0]["id_clave_interna"].ToString();
                    
                    JObject persona_origen = new JObject(new JProperty("persona_id", nomcolaborador));
                    string selectcorigen = CS.Select("colaboradorintern");
                    Dictionary<string, Object> retornocorigen = CMT.Consultajs(selectcorigen, persona_origen);
                    JArray infocorigen = JArray.FromObject(retornocorigen["info"]);
                    string nomcolaborador_origen = infocorigen[0]["Colaborador"].ToString();
                    string correocolaborador_origen = infocorigen[0]["email"].ToString();
                    string clavecolaborador_origen = infocorigen[0]["clave_interna"].ToString();

                    datos["user_dest"] = infocorigen[0]["colaborador_id"].ToString();


                  }
                  
                  // Runs for every permitted catalog, including those with no branch above, using
                  // campos with whatever fields the chosen branch added.
                  ret = CMT.Consultatablas(sUpdate,campos);
                  // The success message is set only on status "1". Any other Consultatablas result
                  // is returned unchanged.
                  if(ret["status"].ToString() == "1"){
                      ret["msg"]= "Se Actualizo Correctamente";
                  }
                  
                }
            }
            // ret is still the Permisos result when the permission or catalog check failed.
            return Json(ret);
        }
    }
}
