/*
 * Drives the catalog controller over HTTP with a logged-in client and checks the results directly
 * in the database. The main theory takes each catalog through four steps: its Insertar page, an
 * Insert post, its Editar page and an Edit post. At each page it compares the field names the view
 * declares through data-campos with the JSON the test sends, and after each post it reads the
 * stored row back. The other theories build a profile with chosen rights and a collaborator on it,
 * then check that denied, cross-catalog or failing requests answer without the success message and
 * leave rows unchanged.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;

namespace PELVANO.Tests
{
    [Collection("App")]
    public class CatalogosInsertarEditarTests
    {
        private readonly Fabrica fabrica;

        /// <summary>
        /// xUnit passes in the one Fabrica of the "App" collection, so the database and its rows
        /// carry over between tests.
        /// </summary>
        public CatalogosInsertarEditarTests(Fabrica fabrica)
        {
            this.fabrica = fabrica;
        }

        //Los campos data-campos de la vista y el recurso que manda
        private static async Task<string[]> Campos(HttpClient cliente, string url, string recurso)
        {
            // The regex needs value="digits" directly before data-campos="recurso". With no match,
            // Groups[1].Value is empty and the assertion fails instead of throwing.
            string pagina = await cliente.GetStringAsync(url);
            Assert.Equal(recurso, Regex.Match(pagina, "value=\"(\\d+)\" data-campos=\"recurso\"").Groups[1].Value);
            // The names are sorted so markup order doesn't matter. Duplicates are kept, so a field
            // declared twice fails the comparison with Esperados.
            return Regex.Matches(pagina, "data-campos=\"(\\w+)\"").Select(m => m.Groups[1].Value).OrderBy(c => c).ToArray();
        }

        private static string[] Esperados(JObject campos, params string[] mas)
        {
            // Adds the names the view sends besides the JSON fields and sorts the same way as
            // Campos; e.g. {nombre,codigo} plus catalogo and recurso gives catalogo, codigo,
            // nombre, recurso.
            return campos.Properties().Select(p => p.Name).Concat(mas).OrderBy(c => c).ToArray();
        }

        private static string Fila(string tabla, string columnas, string llave, object id)
        {
            // Joins the listed columns with '|' in the order given, for comparison with JSON
            // values joined the same way. concat_ws skips NULL columns, so a NULL drops its slot
            // and separator instead of leaving an empty one.
            return Convert.ToString(Fabrica.Valor("SELECT concat_ws('|'," + columnas + ") FROM " + tabla + " WHERE " + llave + "=@p0", id));
        }

        /// <summary>
        /// Columns: page name, resource value, table, key column, column list, insert JSON, edit
        /// JSON. Column names may differ from JSON names (codigo vs cod_dynamics), so only their
        /// order links them; for area the insert row must read "Area 3000|A30|1000".
        /// </summary>
        [Theory]
        [InlineData("perfiles", "8", "perfiles", "idPerfiles", "nombre,descripcion,status", "{nombre:'Perfil 3000',descripcion:'Alta',status:'1'}", "{nombre:'Perfil 3001',descripcion:'Cambio',status:'0'}")]
        [InlineData("area", "6", "area", "area_id", "nombre,cod_dynamics,id_director", "{nombre:'Area 3000',codigo:'A30',director:'1000'}", "{nombre:'Area 3001',codigo:'A31',director:'3099'}")]
        [InlineData("sucursales", "9", "sucursales", "sucursal_id", "nombre,cod_dynamics", "{nombre:'Sucursal 3000',codigo:'S30'}", "{nombre:'Sucursal 3001',codigo:''}")]
        [InlineData("puestos", "8", "puestos", "id_puesto", "nombre,cod_espirit", "{nombre:'Puesto 3000',codigo:'P30'}", "{nombre:'Puesto 3001',codigo:'P31'}")]
        [InlineData("departamento", "7", "departamento", "departamento_id", "area_id,nombre,id_departamento_padre,id_responsable", "{area:'1',nombre:'Depto 3000',departamento:'0',responsable:'1000'}", "{area:'2',nombre:'Depto 3001',departamento:'5',responsable:'3099'}")]
        [InlineData("ubicacion_activos", "10", "ubicacion_activos", "id", "AdDiv,AdDivDsc", "{AdDiv:'U3000',AdDivDsc:'Ubicacion 3000'}", "{AdDiv:'U3001',AdDivDsc:'Ubicacion 3001'}")]
        [InlineData("motivos", "12", "motivos", "id", "nombre,descripcion,status", "{nombre:'Motivo 3000',descripcion:'Alta',status:'1'}", "{nombre:'Motivo 3001',descripcion:'Cambio',status:'0'}")]
        [InlineData("notificaciones", "13", "notificaciones", "id", "nombre,descripcion,status", "{nombre:'Aviso 3000',descripcion:'Alta',status:'1'}", "{nombre:'Aviso 3001',descripcion:'Cambio',status:'0'}")]
        [InlineData("autorizadores", "14", "autorizadores", "id", "id_persona,descripcion,status", "{autorizador:'1',descripcion:'Autoriza 3000',status:'1'}", "{autorizador:'2',descripcion:'Autoriza 3001',status:'0'}")]
        [InlineData("dictaminadores", "15", "dictaminadores", "id", "id_persona,descripcion,status", "{dictaminador:'1',descripcion:'Dictamina 3000',status:'1'}", "{dictaminador:'2',descripcion:'Dictamina 3001',status:'0'}")]
        [InlineData("categorias", "11", "categoria", "id", "nombre", "{nombre:'Categoria 3000'}", "{nombre:'Categoria 3001'}")]
        [InlineData("departamentosxlocacion", "36", "departamentosxlocacion", "id", "id_sucursal,id_departamento,id_resposable", "{locacion:'1',departamento:'1',responsable:'1000'}", "{locacion:'2',departamento:'3',responsable:'3099'}")]
        public async Task Insertar_y_Editar_guardan_los_campos_que_mandan_sus_vistas(string nombre, string recurso, string tabla, string llave, string columnas, string alta, string cambio)
        {
            HttpClient cliente = await fabrica.Entrar();
            JObject campos = JObject.Parse(alta);
            // The insert view must declare exactly the insert fields plus catalogo and recurso,
            // and its recurso input must carry the expected resource value.
            Assert.Equal(Esperados(campos, "catalogo", "recurso"), await Campos(cliente, "/Catalogos/Insertar/" + nombre + "/" + recurso, recurso));

            // catalogo and recurso are added only after the field check, because Esperados already
            // counted them as extra names.
            campos["catalogo"] = nombre;
            campos["recurso"] = recurso;
            JToken respuesta = await Fabrica.Post(cliente, "/catalogos/Insert", campos);
            // Re-parsed from alta, since campos now also holds catalogo and recurso, which are not
            // table columns.
            string valores = string.Join("|", JObject.Parse(alta).Properties().Select(p => (string)p.Value));
            // Finds the new row by matching its joined columns to the sent values; MAX takes the
            // highest key if several match. With no match the aggregate is NULL, which the DBNull
            // assertion catches.
            object id = Fabrica.Valor("SELECT MAX(" + llave + ") FROM " + tabla + " WHERE concat_ws('|'," + columnas + ")=@p0", valores);

            Assert.Equal("Se Inserto Correctamente", (string)respuesta["msg"]);
            Assert.NotEqual(DBNull.Value, id);

            //La de editar abre con el registro, con los nombres de sus campos
            string editar = await cliente.GetStringAsync("/Catalogos/Editar/" + nombre + "/" + id);
            // The Editar page embeds its data as a `var data = ...;` script line. The greedy match
            // stays on that line and captures up to its last semicolon, and edit.info[0] is the
            // loaded record.
            JObject registro = (JObject)JObject.Parse(Regex.Match(editar, "var data = (.*);").Groups[1].Value)["edit"]["info"][0];
            // Name=value text is compared after sorting by name, so the record must use the insert
            // JSON's property names, and a number and a string with the same digits count as
            // equal.
            Assert.Equal(JObject.Parse(alta).Properties().OrderBy(p => p.Name).Select(p => p.Name + "=" + p.Value),
                registro.Properties().OrderBy(p => p.Name).Select(p => p.Name + "=" + p.Value));
            JObject nuevos = JObject.Parse(cambio);
            // The edit view must declare the edit fields plus catalogo, recurso and id.
            Assert.Equal(Esperados(nuevos, "catalogo", "recurso", "id"), await Campos(cliente, "/Catalogos/Editar/" + nombre + "/" + id, recurso));

            nuevos["catalogo"] = nombre;
            nuevos["recurso"] = recurso;
            nuevos["id"] = id.ToString();
            respuesta = await Fabrica.Post(cliente, "/catalogos/Edit", nuevos);

            Assert.Equal("Se Actualizo Correctamente", (string)respuesta["msg"]);
            // The sucursales case edits codigo to an empty string, so the expected row is
            // "Sucursal 3001|". The column must hold an empty string, because a NULL would make
            // concat_ws drop the trailing separator.
            Assert.Equal(string.Join("|", JObject.Parse(cambio).Properties().Select(p => (string)p.Value)), Fila(tabla, columnas, llave, id));
        }

        /// <summary>
        /// Each case denies one right: Insert runs with agregar 0 and editar 1, Edit with agregar 1
        /// and editar 0. The different claves keep the two collaborators and their motive names
        /// apart.
        /// </summary>
        [Theory]
        [InlineData("/catalogos/Insert", "agregar", 3000, 0, 1)]
        [InlineData("/catalogos/Edit", "editar", 3001, 1, 0)]
        public async Task Sin_el_derecho_responde_los_permisos_y_no_escribe(string url, string derecho, int clave, int agregar, int editar)
        {
            // LAST_INSERT_ID in the same batch returns the new profile's key on the same
            // connection.
            int perfil = Convert.ToInt32(Fabrica.Valor("INSERT INTO perfiles (nombre,descripcion,status) VALUES (@p0,'',1); SELECT LAST_INSERT_ID()", "Sin " + derecho));
            // Grants tipo_asignacion 2 rights on resource 12, the same resource value the request
            // sends, with consultar and eliminar on and agregar and editar taken from the case.
            Fabrica.Sql("INSERT INTO perfilesrecursos (tipo_asignacion,id_referencia,idRecursos,consultar,agregar,editar,eliminar,denegar,status) VALUES (2,@p0,12,1,@p1,@p2,1,0,1)", perfil, agregar, editar);
            Fabrica.Colaborador(clave, "clave" + clave, perfil);
            // Gives the Edit case an existing row to target; the Insert case sends the same body,
            // id included.
            object id = Fabrica.Valor("INSERT INTO motivos (nombre,descripcion,status) VALUES (@p0,'',1); SELECT LAST_INSERT_ID()", "Motivo " + clave);
            HttpClient cliente = await fabrica.Entrar(clave.ToString(), "clave" + clave);

            JToken respuesta = await Fabrica.Post(cliente, url, new { catalogo = "motivos", recurso = "12", id = id.ToString(), nombre = "Negado " + clave, descripcion = "", status = "1" });

            // A denied write answers status 1 with the permission rows, where the denied right
            // reads 0, and no msg.
            Assert.Equal(1, (int)respuesta["status"]);
            Assert.Equal(0, (int)respuesta["info"][0][derecho]);
            Assert.Null(respuesta["msg"]);
            // Nothing was written: no row has the new name and the existing motive keeps its name.
            Assert.Equal(0L, Fabrica.Valor("SELECT COUNT(*) FROM motivos WHERE nombre=@p0", "Negado " + clave));
            Assert.Equal("Motivo " + clave, Fabrica.Valor("SELECT nombre FROM motivos WHERE id=@p0", id));
        }

        /// <summary>
        /// The profile has full rights only on resource 12, and every body claims recurso 12 while
        /// naming the area or visitas catalog.
        /// </summary>
        [Theory]
        [InlineData("/catalogos/Catalogs", "{recurso:'area',id:12}")]
        [InlineData("/catalogos/Insert", "{catalogo:'area',recurso:'12',nombre:'Area ajena',codigo:'AJ',director:'1000'}")]
        [InlineData("/catalogos/Edit", "{catalogo:'area',recurso:'12',nombre:'Area ajena',codigo:'AJ',director:'1000'}")]
        [InlineData("/catalogos/Editbajas", "{catalogo:'area',recurso:'12',nombre:'Area ajena',codigo:'AJ',director:'1000',comentario:'',documento:'[]'}")]
        [InlineData("/catalogos/Delete", "{catalogo:'area',recurso:'12'}")]
        [InlineData("/catalogos/Insertvisita", "{catalogo:'visitas',recurso:'12',nombre:'Area ajena',comentario:'',fecha:'20300120',hora:'09:15',cantidad:'1',anfitrion:'Admin'}")]
        public async Task Los_derechos_de_un_recurso_no_alcanzan_a_otro_catalogo(string url, string cuerpo)
        {
            // Every case makes another profile with the same name. The collaborator's clave comes
            // from the profile key, e.g. profile 57 gives clave 3157, so each case logs in as its
            // own user.
            int perfil = Convert.ToInt32(Fabrica.Valor("INSERT INTO perfiles (nombre,descripcion,status) VALUES ('Solo motivos','',1); SELECT LAST_INSERT_ID()"));
            Fabrica.Sql("INSERT INTO perfilesrecursos (tipo_asignacion,id_referencia,idRecursos,consultar,agregar,editar,eliminar,denegar,status) VALUES (2,@p0,12,1,1,1,1,0,1)", perfil);
            int clave = 3100 + perfil;
            Fabrica.Colaborador(clave, "clave" + clave, perfil);
            object area = Fabrica.Valor("INSERT INTO area (nombre,cod_dynamics,id_director) VALUES ('Area propia','AP',1000); SELECT LAST_INSERT_ID()");
            JObject datos = JObject.Parse(cuerpo);
            // The Catalogs case already carries id 12 and keeps it; the other cases target the
            // area row created here. ident always gets that area key.
            datos["id"] = datos["id"] ?? area.ToString();
            datos["ident"] = area.ToString();

            JToken respuesta = await Fabrica.Post(await fabrica.Entrar(clave.ToString(), "clave" + clave), url, datos);

            // The reply must carry neither a success message nor permission rows.
            Assert.Null(respuesta["msg"]);
            Assert.Null(respuesta["permisos"]);
            // Valor reads Rows[0], so this also fails if the Delete case removed the area row.
            Assert.Equal("Area propia", Fabrica.Valor("SELECT nombre FROM area WHERE area_id=@p0", area));
            // Neither table may gain a row named 'Area ajena', whichever endpoint was called.
            Assert.Equal(0L, Fabrica.Valor("SELECT (SELECT COUNT(*) FROM area WHERE nombre='Area ajena') + (SELECT COUNT(*) FROM visitas WHERE nombre='Area ajena')"));
        }

        /// <summary>
        /// A 151-character nombre is what this test relies on to make the statement fail. The reply
        /// must then be status 0 with no msg, and the existing row must be unchanged.
        /// </summary>
        [Theory]
        [InlineData("/catalogos/Insert")]
        [InlineData("/catalogos/Edit")]
        public async Task Una_sentencia_que_falla_no_responde_el_mensaje_de_exito(string url)
        {
            object id = Fabrica.Valor("INSERT INTO motivos (nombre,descripcion,status) VALUES ('Motivo largo','',1); SELECT LAST_INSERT_ID()");

            JToken respuesta = await Fabrica.Post(await fabrica.Entrar(), url, new { catalogo = "motivos", recurso = "12", id = id.ToString(), nombre = new string('M', 151), descripcion = "", status = "1" });

            Assert.Equal(0, (int)respuesta["status"]);
            Assert.Null(respuesta["msg"]);
            Assert.Equal("Motivo largo", Fabrica.Valor("SELECT nombre FROM motivos WHERE id=@p0", id));
        }
    }
}
