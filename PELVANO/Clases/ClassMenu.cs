/*
 * Builds a user's sidebar menu. Menu fetches flat resource rows through the "menu" query and nests
 * them into a tree: rows with parent id 0 are the roots, and each node's children, sorted by
 * posicion, go under "submenu". MenuHTML then renders that tree with LeerSubmenu into nested ul/li
 * markup. Results come as a dictionary where status 1 means success and 0 means an exception while
 * building; a non-positive status from the query is passed through unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
using System.Data;
using System.IO.Compression;
using Newtonsoft.Json.Linq;
using Microsoft.AspNetCore.Html;

namespace PELVANO.Clases
{
    public class ClassMenu
    {
        /// <summary>
        /// Recursive renderer. An empty array returns an empty string, so leaf items get no inner
        /// ul. Each node must have arrow, referencia, nom_recurso and submenu, and top-level nodes
        /// also need auxiliar.
        /// </summary>
        public String LeerSubmenu(JArray menu, int nivel)
        {
            string referencia = "";
            string strmenu = "";
            int arrow = 0;
            if (menu.Count > 0)
            {
                // Only the outermost list gets id sidebarnav; nested lists start collapsed.
                strmenu += "<ul " + ((nivel == 0) ? "id='sidebarnav'" : "aria-expanded='false' class='collapse'") + ">" + System.Environment.NewLine;

                for (int k = 0; k < menu.Count; k++)
                {
                    // An arrow value of 1 adds the has-arrow class; a value that is not an integer
                    // throws here, which MenuHTML catches.
                    arrow = int.Parse(menu[k]["arrow"].ToString());
                    strmenu += "<li class=''> " + System.Environment.NewLine;
                    referencia = menu[k]["referencia"].ToString().Trim();

                    // A blank or whitespace-only referencia becomes "#", so the link stays on the
                    // page.
                    if (referencia == "") { referencia = "#"; }

                    strmenu += "<a  class='"+((arrow==1)?"has-arrow":"")+((nivel == 0) ? " waves-effect waves-dark' aria-expanded='false'" : "'") + " href='" + referencia + "'>" + System.Environment.NewLine;
                    strmenu += (nivel == 0) ? menu[k]["auxiliar"].ToString() : "";
                    // Top-level labels are wrapped in a hide-menu span after the auxiliar markup;
                    // deeper levels emit the bare name.
                    strmenu += (nivel == 0) ? "<span class='hide-menu'>" + menu[k]["nom_recurso"] + "</span>" + System.Environment.NewLine : menu[k]["nom_recurso"];
                    strmenu += "</a>" + System.Environment.NewLine;

                    // Recurses one level deeper; nodes built by Submenu always carry a submenu
                    // array, possibly empty.
                    strmenu += LeerSubmenu(JArray.FromObject(menu[k]["submenu"]), nivel + 1);

                    strmenu += "</li> " + System.Environment.NewLine;
                }
                
                strmenu += "</ul> " + System.Environment.NewLine;
            }
            return strmenu;
        }

        /// <summary>
        /// Returns the children of id, sorted by posicion, each with its own subtree attached. For
        /// rows {id 6, parent 5, pos 1} and {id 7, parent 5, pos 2}, Submenu(data, 5) gives [6, 7].
        /// Parent links must form a tree for the recursion to end.
        /// </summary>
        public JArray Submenu(JArray menu, int id)
        {
            var query = menu.Where(x => x.Value<int>("id_recurso_padre") == id).OrderBy(c => c.Value<int>("posicion"));

            JArray menu_nuevo = JArray.FromObject(query);

            for (int i = 0; i < menu_nuevo.Count; i++)
            {
                menu_nuevo[i]["submenu"] = Submenu(menu, int.Parse(menu_nuevo[i]["id_recurso"].ToString()));
            }
            return menu_nuevo;
        }

        public Dictionary<string, object> MenuHTML(int idusuario, int idsistema)
        {
            //Obtenemos el menu en formato json
            Dictionary<string, object> menu = Menu(idusuario, idsistema);

            //Controlador de la respuesta
            Dictionary<string, object> respuesta = new Dictionary<string, object>();

            //Procedemos a cambiarlo a HTML
            if (int.Parse(menu["status"].ToString()) > 0)
            {
                try
                {
                    JArray info = (JArray)menu["info"];
                    // Rendering starts at level 0, which selects the top-level markup.
                    String strmenu = LeerSubmenu(info, 0);
                    //Respuesta
                    respuesta.Add("status", 1);
                    respuesta.Add("info", strmenu);
                }
                catch (Exception ex)
                {
                    //Respuesta
                    respuesta.Add("status", 0);
                    respuesta.Add("info", "Error al generar el menu:" + ex.Message);
                }
                return respuesta;
            }
            else
            {
                // The query reported no success, so its own status and info are returned as they
                // are.
                return menu;
            }
        }

        public Dictionary<string, object> Menu(int idusuario, int idsistema)
        {
            //Clases que ocuparemos
            ClassGetSelect get_sql = new ClassGetSelect();
            ClassMetodos con = new ClassMetodos();
            //Codigo sql
            string sql = get_sql.Select("menu");

            //Obtenemos los datos en un JSON
            JObject parametros = new JObject();
            // The query is filtered only by user id.
            parametros.Add("@id_usuario", idusuario);

            dynamic json = con.Consulta(sql, parametros);

            //Controlador de la respuesta
            Dictionary<string, object> respuesta = new Dictionary<string, object>();
            
            if (int.Parse(json["status"].ToString()) > 0)
            {
                try
                {
                    JArray data = (JArray)json["info"]; 
                    
                    // Roots are the rows whose id_recurso_padre is 0; each gets its subtree from
                    // Submenu below.
                    var nivel_0 = data.Where(x => x.Value<int>("id_recurso_padre") == 0).OrderBy(c => c.Value<int>("posicion"));

                    JArray menu_principal = JArray.FromObject(nivel_0);

                    for (int i = 0; i < menu_principal.Count; i++)
                    {
                        menu_principal[i]["submenu"] = Submenu(data, int.Parse(menu_principal[i]["id_recurso"].ToString()));
                    }
                    //Respuesta
                    respuesta.Add("status", 1);
                    respuesta.Add("info", menu_principal);
                }
                catch (Exception ex)
                {
                    //Respuesta
                    respuesta.Add("status", 0);
                    respuesta.Add("info", "Error al generar el menu:" + ex.Message);
                }
                 return respuesta;
            }
            else
            {
                return json;
            }
        }

    }
}
