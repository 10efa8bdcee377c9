// Funciones de apoyo que llaman las vistas

// Las tablas piden su idioma a un CDN; se sirve la copia local
$.ajaxPrefilter(function (opciones) {
    if (/i18n\/Spanish\.json$/.test(opciones.url)) {
        opciones.url = '/lib/datatables/es-ES.json';
        opciones.crossDomain = false;
    }
});

// Envia data como JSON y entrega la respuesta ya convertida
function postInfo(url, data, callback) {
    $.ajax({
        url: url,
        type: 'POST',
        contentType: 'application/json; charset=utf-8',
        data: JSON.stringify(data),
        dataType: 'json',
        success: callback,
        error: function (xhr) {
            msgnew("", "toast-top-full-width", 6000);
            toastr["error"]("Error en la solicitud (" + xhr.status + ")", "");
            $('#sent').prop("disabled", false);
        }
    });
}

// Llena un select; con placeholder la primera opcion vale "-0"; dirKey, si es un campo, va al atributo dir
function fillinputselectoption(rows, selectId, valueKey, textKey, placeholder, dirKey) {
    var select = $('#' + selectId).empty();
    if (placeholder) {
        select.append($('<option>', { value: '-0', text: 'Seleccione' }));
    }
    $.each(rows || [], function (i, row) {
        var opcion = $('<option>', { value: row[valueKey], text: row[textKey] });
        if (typeof dirKey === 'string') {
            opcion.attr('dir', row[dirKey]);
        }
        select.append(opcion);
    });
}

// {campo: valor} de los elementos data-campos del formulario
function procesarFormularior(form) {
    var result = {};
    $(form).find('[data-campos]').each(function () {
        var valor = $(this).is(':checkbox') ? ($(this).is(':checked') ? 1 : 0) : $(this).val();
        result[$(this).attr('data-campos')] = valor;
    });
    return result;
}

// true si todos tienen valor; con marcar == 1 resalta los vacios ("" o "-0")
function inputvacios(elements, marcar) {
    var llenos = true;
    $(elements).each(function () {
        var valor = $(this).val();
        valor = (valor == null) ? '' : $.trim(String(valor));
        var vacio = (valor === '' || valor === '-0');
        if (marcar == 1) {
            $(this).toggleClass('is-invalid', vacio);
        }
        if (vacio) {
            llenos = false;
        }
    });
    return llenos;
}

// Opciones de toastr para el siguiente mensaje
function msgnew(title, positionClass, timeout) {
    toastr.options = { closeButton: true, progressBar: true, positionClass: positionClass, timeOut: timeout };
}

// Guarda (inserta, edita o elimina); si sale bien cierra el modal y recarga la pagina
function insert_catalogo(data, url) {
    postInfo(url, data, function (info) {
        msgnew("", "toast-top-full-width", 6000);
        if (info["status"] == 1) {
            toastr["success"](info["msg"], "");
            $('#modalgeneral').modal('hide');
            setTimeout(function () { location.reload(); }, 1000);
        } else {
            var error = info["info"];
            if (error && error["error"]) {
                error = error["error"];
            }
            toastr["error"](typeof error === 'string' ? error : "No se pudo guardar", "");
            $('#sent').prop("disabled", false);
        }
    });
}

// Carga url en el modal y lo muestra (size 3 grande, 1 chico)
function show_modal(url, size) {
    var dialogo = $('#modalgeneral .modal-dialog').removeClass('modal-lg modal-sm');
    if (size == 3) {
        dialogo.addClass('modal-lg');
    } else if (size == 1) {
        dialogo.addClass('modal-sm');
    }
    $.get(url, function (html) {
        $('#modalgeneral .modal-content').html(html);
        $('#modalgeneral').modal('show');
    }).fail(function (xhr) {
        msgnew("", "toast-top-full-width", 6000);
        toastr["error"]("No se pudo abrir (" + xhr.status + ")", "");
    });
}
