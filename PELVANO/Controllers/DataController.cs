using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json.Linq;
using PELVANO.Clases;

namespace PELVANO.Controllers
{
    public class DataController : Controller
    {
        //Consulta de apoyo de los formularios: {Qoption, info}, info es el JSON de los parametros
        [HttpPost]
        public IActionResult Selectinfo([FromBody] dynamic datos)
        {
            ClassMetodos metodos = new ClassMetodos();
            ClassGetSelect select = new ClassGetSelect();
            string consulta = select.Select(datos["Qoption"].ToString());
            JObject parametros = JObject.Parse(datos["info"].ToString());
            Dictionary<string, object> resultado = metodos.Consultajs(consulta, parametros);
            return new JsonResult(resultado);
        }
    }
}
