// Stands in for MooTools SmoothScroll: window.addEvent('domready', fn) and new SmoothScroll({ duration }), by which a click on an in-page #anchor link scrolls smoothly to it.
window.addEvent = function (type, fn) {
	if (type != 'domready') window.addEventListener(type, fn);
	else if (document.readyState == 'loading') document.addEventListener('DOMContentLoaded', fn);
	else fn();
	return window;
};
function SmoothScroll(options) {
	var duration = (options && options.duration) || 500;
	document.addEventListener('click', function (e) {
		var a = e.target.closest ? e.target.closest('a[href^="#"]') : null;
		var target = a && document.getElementById(a.hash.slice(1));
		if (!target) return;
		e.preventDefault();
		var from = window.pageYOffset, to = target.getBoundingClientRect().top + from, start = Date.now();
		var timer = setInterval(function () {
			var t = Math.min((Date.now() - start) / duration, 1);
			window.scrollTo(window.pageXOffset, from + (to - from) * (1 - Math.cos(t * Math.PI)) / 2);
			if (t == 1) { clearInterval(timer); location.hash = a.hash; }
		}, 16);
	});
}
