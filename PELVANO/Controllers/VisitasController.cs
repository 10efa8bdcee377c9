/*
 * Exposes visit records on the /Visitas route. Each action fetches a named query text from a
 * lookup class and runs it through ClassMetodos, passing the request body or an id as parameters.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Http;

using Microsoft.Extensions.Configuration;

using PELVANO.Clases;
using Newtonsoft.Json.Linq;

namespace PELVANO.Controllers
{
    [Route("[controller]")]
    [ApiController]
    public class VisitasController:ControllerBase
    {

        [HttpGet]
        public IActionResult Get()
        {
            ClassMetodos metodos = new ClassMetodos();
            ClassGetSelect select = new ClassGetSelect();
            string datosConsulta =  select.Select("selectvisitacces");
            JObject jsonPasar = new JObject();
            var resultado = metodos.Consultajs(datosConsulta, jsonPasar);
            // Only the info part of the query result is returned, as an array.
            JArray visitas =  JArray.FromObject(resultado["info"]);
            return new JsonResult(visitas);
        }


        [HttpPost]
        public IActionResult Post([FromBody] JObject datos)
        {

            ClassMetodos metodos = new ClassMetodos();
            ClassGetCatalogos datosC = new ClassGetCatalogos();
            string datosConsulta = datosC.Catalogos("visitasapi");
            // The body is passed as the query parameters as it arrives, with no field checks.
            Dictionary<string, dynamic> total = metodos.Consultatablas(datosConsulta, datos);



            return new JsonResult(total);
        }

        [HttpPut]
        public void Put([FromBody] JObject datos)
        {

        ClassMetodos metodos = new ClassMetodos();
            ClassGetUpdate datosC = new ClassGetUpdate();
            string datosConsulta = datosC.Update("visitasupapi");
            // The query result is discarded, so the client receives no body from it.
            metodos.Consultajs(datosConsulta, datos);

            

        }

        [HttpDelete("{id}")]
        public void Delete(int id)
        {
            ClassMetodos metodos = new ClassMetodos();
            ClassGetDelete datosC = new ClassGetDelete();
            // The route id is passed under the parameter name ident.
            metodos.Consultajs(datosC.Delete("visitas"), new JObject(new JProperty("ident", id)));
        }



    }
}
