/*
 * Stand-in for Windows' user32.dll (window calls), used only where Windows is absent (Mono loads it as libuser32.so).
 * It reaches the program's own windows through Mono's embedding API (mono_* functions of the running mono process,
 * looked up once with dlsym): a handle is a window of this program when Control.FromHandle(hWnd) finds its control.
 * ShowWindow shows (SW_HIDE: hides) it and returns its previous visibility, SetForegroundWindow activates its form,
 * FindWindow finds an open form (Application.OpenForms) by its title, PostMessage queues a message for it
 * (XplatUI.PostMessage) and SendMessage delivers one at once (XplatUI.SendMessage) to its WndProc.
 * Other handles, and every call when not run under Mono, are answered as Windows does for a window it does not know:
 * 0/FALSE, and PostMessage/SendMessage set ERROR_INVALID_WINDOW_HANDLE.
 */
#include <dlfcn.h>
#include <errno.h>
#include <pthread.h>
#include <stdint.h>
#include <string.h>

#define ERROR_INVALID_WINDOW_HANDLE 1400
#define SW_HIDE 0

static struct {
    void *(*domain_get)(void), *(*root_domain)(void), *(*thread_attach)(void *), *(*image_loaded)(const char *);
    void *(*unbox)(void *), *(*parent)(void *), *(*virtual_method)(void *, void *), *(*desc_new)(const char *, int);
    void *(*desc_search)(void *, void *);
    char *(*to_utf8)(void *);
    void (*free)(void *);
    void *(*class_from_name)(void *, const char *, const char *);
    void *(*method_from_name)(void *, const char *, int);
    void *(*invoke)(void *, void *, void **, void **);
} mono;

/* Methods of System.Windows.Forms; from_handle is set last, once all are found. */
static void *from_handle, *get_visible, *set_visible, *find_form, *get_handle, *get_text, *activate,
            *open_forms, *forms_count, *forms_item, *post_message, *send_message;

static void look_up(void)
{
    void **fns[] = { (void **)&mono.domain_get, (void **)&mono.root_domain, (void **)&mono.thread_attach,
                     (void **)&mono.image_loaded, (void **)&mono.unbox, (void **)&mono.parent, (void **)&mono.to_utf8,
                     (void **)&mono.free, (void **)&mono.desc_new, (void **)&mono.desc_search,
                     (void **)&mono.virtual_method, (void **)&mono.class_from_name, (void **)&mono.method_from_name,
                     (void **)&mono.invoke };
    const char *names[] = { "mono_domain_get", "mono_get_root_domain", "mono_thread_attach", "mono_image_loaded",
                            "mono_object_unbox", "mono_class_get_parent", "mono_string_to_utf8", "mono_free",
                            "mono_method_desc_new", "mono_method_desc_search_in_class",
                            "mono_object_get_virtual_method", "mono_class_from_name",
                            "mono_class_get_method_from_name", "mono_runtime_invoke" };
    for (unsigned i = 0; i < sizeof names / sizeof *names; i++)
        if (!(*fns[i] = dlsym(RTLD_DEFAULT, names[i]))) {
            mono.invoke = NULL;
            return;
        }
}

/* True when running under Mono with System.Windows.Forms loaded; attaches a foreign thread to Mono. */
static int ready(void)
{
    static pthread_once_t once = PTHREAD_ONCE_INIT;
    pthread_once(&once, look_up);
    if (!mono.invoke) return 0;
    if (!mono.domain_get()) mono.thread_attach(mono.root_domain());
    if (from_handle) return 1;

    void *swf = mono.image_loaded("System.Windows.Forms");
    if (!swf) return 0;
    void *control = mono.class_from_name(swf, "System.Windows.Forms", "Control");
    void *form = mono.class_from_name(swf, "System.Windows.Forms", "Form");
    void *app = mono.class_from_name(swf, "System.Windows.Forms", "Application");
    void *forms = mono.class_from_name(swf, "System.Windows.Forms", "FormCollection");
    void *xplat = mono.class_from_name(swf, "System.Windows.Forms", "XplatUI");
    if (!control || !form || !app || !forms || !xplat) return 0;
    get_visible = mono.method_from_name(control, "get_Visible", 0);
    set_visible = mono.method_from_name(control, "set_Visible", 1);
    find_form = mono.method_from_name(control, "FindForm", 0);
    get_handle = mono.method_from_name(control, "get_Handle", 0);
    get_text = mono.method_from_name(control, "get_Text", 0);
    activate = mono.method_from_name(form, "Activate", 0);
    open_forms = mono.method_from_name(app, "get_OpenForms", 0);
    forms_count = mono.method_from_name(mono.parent(forms), "get_Count", 0); /* ReadOnlyCollectionBase's */
    forms_item = mono.desc_search(mono.desc_new("System.Windows.Forms.FormCollection:get_Item(int)", 1), forms);
    post_message = mono.method_from_name(xplat, "PostMessage", 4);
    send_message = mono.method_from_name(xplat, "SendMessage", 4);
    if (get_visible && set_visible && find_form && get_handle && get_text && activate && open_forms && forms_count
        && forms_item && post_message && send_message)
        from_handle = mono.method_from_name(control, "FromHandle", 1);
    return from_handle != NULL;
}

/* Calls a method (an instance one through its override); NULL when it throws or returns nothing. */
static void *call(void *method, void *obj, void **args)
{
    void *exc = NULL;
    void *res = mono.invoke(obj ? mono.virtual_method(obj, method) : method, obj, args, &exc);
    return exc ? NULL : res;
}

static int unbox_bool(void *boxed) { return boxed && *(uint8_t *)mono.unbox(boxed); }
static int unbox_int(void *boxed) { return boxed ? *(int *)mono.unbox(boxed) : 0; }
static intptr_t unbox_ptr(void *boxed) { return boxed ? *(intptr_t *)mono.unbox(boxed) : 0; }

/* The program's control whose handle is hWnd, else NULL. */
static void *control_of(intptr_t hWnd)
{
    return hWnd && ready() ? call(from_handle, NULL, (void *[]){ &hWnd }) : NULL;
}

/* Class names are not compared: Mono's windows have no Win32 class a caller could name. Only this process's forms
 * are seen: a second instance of the program cannot find the first one's window and gets 0, as if none were open. */
int FindWindowA(const char *className, const char *windowName)
{
    void *forms = ready() ? call(open_forms, NULL, NULL) : NULL;
    int count = forms ? unbox_int(call(forms_count, forms, NULL)) : 0;
    for (int i = 0; i < count; i++) {
        void *form = call(forms_item, forms, (void *[]){ &i });
        char *text = form ? mono.to_utf8(call(get_text, form, NULL)) : NULL;
        int match = form && (!windowName || (text && strcmp(text, windowName) == 0));
        mono.free(text);
        if (match) return (int)unbox_ptr(call(get_handle, form, NULL));
    }
    return 0;
}

int ShowWindow(intptr_t hWnd, int cmdShow)
{
    void *control = control_of(hWnd);
    if (!control) return 0;
    int was_visible = unbox_bool(call(get_visible, control, NULL));
    uint8_t visible = cmdShow != SW_HIDE;
    call(set_visible, control, (void *[]){ &visible });
    return was_visible;
}

int SetForegroundWindow(intptr_t hWnd)
{
    void *control = control_of(hWnd);
    void *form = control ? call(find_form, control, NULL) : NULL;
    if (!form) return 0;
    call(activate, form, NULL);
    return 1;
}

int PostMessageA(intptr_t hWnd, uint32_t msg, intptr_t wParam, intptr_t lParam)
{
    if (control_of(hWnd) && unbox_bool(call(post_message, NULL, (void *[]){ &hWnd, &msg, &wParam, &lParam })))
        return 1;
    errno = ERROR_INVALID_WINDOW_HANDLE;
    return 0;
}

/* wParam is an int as the program declares it. For WM_COPYDATA, lParam already points to a COPYDATASTRUCT as the
 * program marshals NativeMethods.CopyData { IntPtr dwData; int cbData; LPStr lpData (UTF-8 on Mono) }; it is passed on
 * as it is, valid for the whole synchronous call, so the window's WndProc reads it with Message.GetLParam. */
intptr_t SendMessageA(intptr_t hWnd, uint32_t msg, int wParam, void *lParam)
{
    intptr_t wp = wParam;
    if (control_of(hWnd))
        return unbox_ptr(call(send_message, NULL, (void *[]){ &hWnd, &msg, &wp, &lParam }));
    errno = ERROR_INVALID_WINDOW_HANDLE;
    return 0;
}
