/*
 * Calls /Data/Selectinfo with two query options: departamentoall returns the departments of an
 * area, and buscaactivo returns a conta count showing whether an asset code already exists.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;

namespace PELVANO.Tests
{
    [Collection("App")]
    public class DataTests
    {
        private readonly Fabrica fabrica;

        public DataTests(Fabrica fabrica)
        {
            this.fabrica = fabrica;
        }

        [Fact]
        public async Task Selectinfo_da_los_departamentos_del_area_y_si_el_activo_ya_existe()
        {
            HttpClient cliente = await fabrica.Entrar();
            // A new area, so the department added next is the only one it has.
            int area = Convert.ToInt32(Fabrica.Valor("INSERT INTO area (nombre,cod_dynamics,id_director) VALUES ('Finanzas','F1',1000); SELECT LAST_INSERT_ID()"));
            Fabrica.Sql("INSERT INTO departamento (area_id,nombre,id_responsable) VALUES (@p0,'Tesoreria',1000)", area);
            Fabrica.Sql("INSERT INTO activos_base (activo,descripcion,status) VALUES ('ACT-DATA-1','Monitor',2)");

            // info is sent as a JSON string nested inside the JSON body, not as an object.
            JToken departamentos = await Fabrica.Post(cliente, "/Data/Selectinfo", new { Qoption = "departamentoall", info = new JObject { ["id"] = area }.ToString() });
            JToken usado = await Fabrica.Post(cliente, "/Data/Selectinfo", new { Qoption = "buscaactivo", info = "{\"activo\":\"ACT-DATA-1\"}" });
            JToken libre = await Fabrica.Post(cliente, "/Data/Selectinfo", new { Qoption = "buscaactivo", info = "{\"activo\":\"ACT-DATA-2\"}" });

            Assert.Equal("Tesoreria", (string)Assert.Single(departamentos["info"])["nombre"]);
            // conta is 1 for the stored asset code and 0 for a code never inserted.
            Assert.Equal(1, (int)usado["info"][0]["conta"]);
            Assert.Equal(0, (int)libre["info"][0]["conta"]);
        }
    }
}
